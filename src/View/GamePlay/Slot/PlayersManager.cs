/*
 * Keeps a fixed, inspector-assigned list of player seats. It finds seats by user id or by position
 * and returns the first empty seat, meaning one whose userId is -1. ResetPlayers seats the local
 * user in slot 0 and clears every other seat.
 */
using System.Collections.Generic;

using UnityEngine;

namespace View.GamePlay.Slot
{
    public class PlayersManager : MonoBehaviour
    {
        [SerializeField] private List<ItemPlayer> players;
        [SerializeField] private Transform tfEffects;

        public ItemPlayer FindPlayerWithUserId(long userId)
        {
            foreach (ItemPlayer player in players)
            {
                // Returns the first match in list order; passing -1 gives the same result as
                // GetEmptyPlayer.
                if (player.userId == userId)
                    return player;
            }
            return null;
        }

        public Transform GetTransformEffects()
        {
            return tfEffects;
        }

        public ItemPlayer GetPlayerByIndex(int idx)
        {
            // An out-of-range index returns null instead of throwing; with 6 seats, only 0 to 5
            // succeed.
            if (idx >= 0 && idx < players.Count)
                return players[idx];
            return null;
        }

        public int GetCount()
        {
            return players.Count;
        }

        public void ResetPlayers()
        {
            for (int i = 0; i < players.Count; i++)
            {
                // Seat 0 is reserved for the local user from AppConfig, and seats 1 onward are
                // emptied.
                if (i == 0)
                    players[i].SetUser(AppConfig.ClientConfig.UserInfo.USER_ID, AppConfig.ClientConfig.UserInfo.AVATAR);
                else
                    players[i].Reset();
            }
        }

        public ItemPlayer GetEmptyPlayer()
        {
            foreach (ItemPlayer player in players)
            {
                if (player.userId == -1)
                    return player;
            }
            return null;
        }
    }
}
