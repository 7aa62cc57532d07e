using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Utilites;

namespace View.GamePlay.DuaCho
{
    /// <summary>
    /// The row of chip toggles under a betting table. InitChip labels them with the chip values
    /// (-1 is all-in); choosing one hands its index to the screen's CHIP_BET, as the toggles'
    /// wiring did, and GetChipSelect gives the chosen chip (where a bet's chip flies from).
    /// </summary>
    public class ChipsBetManager : MonoBehaviour
    {
        [SerializeField]
        Toggle[] chips;

        int selected;
        bool listening;

        public void InitChip(long[] values)
        {
            for (int i = 0; i < chips.Length; i++)
            {
                bool used = values != null && i < values.Length;
                chips[i].gameObject.SetActive(used);
                if (used)
                {
                    chips[i].GetComponentInChildren<Text>().text = values[i] == -1 ? "ALL IN" : MoneyHelper.FormatRelativelyWithoutUnit(values[i]);
                }
            }
            if (!listening)
            {
                listening = true;
                for (int i = 0; i < chips.Length; i++)
                {
                    int index = i;
                    chips[i].onValueChanged.AddListener(isOn => { if (isOn) Select(index); });
                }
            }
            Select(values != null && selected < values.Length ? selected : 0);
        }

        public Transform GetChipSelect()
        {
            return selected < chips.Length ? chips[selected].transform : transform;
        }

        void Select(int index)
        {
            selected = index;
            for (int i = 0; i < chips.Length; i++)
            {
                if (chips[i].isOn != (i == index))
                    chips[i].isOn = i == index;
            }
            CoreBase.ScreenScript screen = GetComponentInParent<CoreBase.ScreenScript>();
            PropertyInfo chipBet = screen == null ? null : screen.GetType().GetProperty("CHIP_BET");
            if (chipBet != null && chipBet.CanWrite)
            {
                chipBet.SetValue(screen, index);
            }
        }
    }
}
