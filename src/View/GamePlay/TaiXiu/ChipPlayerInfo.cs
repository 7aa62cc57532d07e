/*
 * Shows one bet chip. Init sets its value and picks the matching sprite through TaiXiuViewScript.
 * OWNER holds a username, which DoorBettingView.MoveChipToPlayerWin uses to find the player the
 * chip flies to.
 */
using UnityEngine;
using UnityEngine.UI;
using Utilites;

namespace View.GamePlay.TaiXiu
{
    public class ChipPlayerInfo : MonoBehaviour
    {
        string Owner;

        [SerializeField]
        Image imgChip;

        long money = 0;
        public string OWNER { get { return Owner; } set { Owner = value; } }

        public void Init(long money)
        {
            // With no TaiXiuViewScript instance, neither the stored value nor the sprite changes.
            if (TaiXiuViewScript.Instance)
            {
                this.money = money;
                this.imgChip.sprite = TaiXiuViewScript.Instance.GetAtlas(money);      
                // Resizes the image to the chip sprite's own pixel size.
                this.imgChip.SetNativeSize();
            }
        }
    }
}
