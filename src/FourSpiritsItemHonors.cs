/*
 * Shows one honors entry: the rank sprite chosen by the caller, the player's nickname and the
 * formatted win amount.
 */
using UnityEngine;
using UnityEngine.UI;
using GameProtocol.LPG;
using epic.common;

public class FourSpiritsItemHonors : MonoBehaviour
{
    [SerializeField]
    Image imageRank;

    [SerializeField]
    Text textFullname;

    [SerializeField]
    Text textWinCash;

    public void SetData(Sprite sprRank, LPGGlory glory)
    {
        imageRank.sprite = sprRank;
        textFullname.text = glory.NickName;
        textWinCash.text = Utils.formatNumber(glory.WinCash);
    }
}
