/*
 * Holds the seat views assigned in the inspector and finds a seat by index, username or user ID,
 * or hides every seat.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace View.GamePlay.TaiXiu
{
    public class TaiXiuPlayerManager : MonoBehaviour
    {
        [SerializeField]
        TaiXiuPlayerView[] Players;
        public TaiXiuPlayerView GetPlayerByPos(int pos)
        {
            // An out-of-range index gives null instead of throwing.
            if (pos < 0 || pos >= Players.Length) return null;
            return Players[pos];
        }

        public TaiXiuPlayerView GetPlayerByName(string username)
        {
            // Seats with a null name are skipped. Hidden seats hold an empty name, so an empty
            // username matches the first hidden seat.
            IEnumerable<TaiXiuPlayerView> player = from p in Players where p.USERNAME != null && p.USERNAME.Equals(username) select p;
            return player.FirstOrDefault();
        }
        public TaiXiuPlayerView GetPlayerByUserId(long userId)
        {
            // Hidden seats carry UID -1, so asking for -1 returns the first empty seat rather than
            // null.
            IEnumerable<TaiXiuPlayerView> player = from p in Players where p.UID.Equals(userId) select p;
            return player.FirstOrDefault();
        }

        public void ClearAllPlayerInfo()
        {
            for (int i = 0; i < Players.Length; i++)
            {
                if (Players[i] != null)
                {
                    Players[i].HidePlayer();
                }
            }
        }
    }
}
