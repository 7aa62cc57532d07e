/*
 * Holds the table's betting doors. Awake gives each door its position and a click callback, and
 * clicks reach TaiXiuViewScript.RequestBetting through DoorBettingClick. The other methods apply
 * one action to every door.
 */
using UnityEngine;

namespace View.GamePlay.TaiXiu
{
    public class DoorBettingManager : MonoBehaviour
    {
        [SerializeField]
        DoorBettingView[] DoorBettings;

        private void Awake()
        {
            // DoorBettings must hold at least 29 entries; each gets its own index as its position.
            for (int i = 0; i < 29; i++)
            {
                this.DoorBettings[i].POS = i;
                DoorBettings[i].dlgClickDoor = DoorBettingClick;
            }
        }

        public DoorBettingView GetDoorBetByPos(int pos)
        {
            // A position outside the array returns null instead of throwing.
            if (pos < 0 || pos >= DoorBettings.Length)
            {
                return null;
            }
            return DoorBettings[pos];
        }

        public void HideEffectDoor()
        {
            for (int i = 0; i < DoorBettings.Length; i++)
            {
                // Hiding the effect also calls ResetDataBet, so this clears every door's bet texts
                // as well.
                DoorBettings[i].ShowEffect(false);
            }
        }

        public void ResetDoorBet()
        {
            for (int i = 0; i < DoorBettings.Length; i++)
            {
                DoorBettings[i].ResetDataBet();
            }
        }

        public void DoorBettingClick(int index)
        {
            if (TaiXiuViewScript.Instance != null)
            {
                TaiXiuViewScript.Instance.RequestBetting(index);
            }
        }
    }
}
