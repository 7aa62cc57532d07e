using UnityEngine;
using UnityEngine.UI;
using epic.common;

/// <summary>
/// One board slot: the local player's bet on it, its win highlight and the payout of the round.
/// </summary>
public class BauCuaBtnPayBet : MonoBehaviour
{
    [SerializeField]
    public Transform tfHover;

    [SerializeField]
    Text textCashBet;

    [SerializeField]
    Text textCashWin;

    /// <summary>
    /// The label shows the amount and is hidden when nothing is bet (0 or less).
    /// </summary>
    public void SetCashBet(long cash)
    {
        textCashBet.text = Utils.formatNumber(cash);
        textCashBet.gameObject.SetActive(cash > 0);
    }

    /// <summary>
    /// Shows the payout with its multiplier ("x2 +2.000"); a cash of 0 or less hides it.
    /// </summary>
    public void SetCashWin(int xWin, long cash)
    {
        textCashWin.text = string.Format("x{0} +{1}", xWin, Utils.formatNumber(cash));
        textCashWin.gameObject.SetActive(cash > 0);
    }
}
