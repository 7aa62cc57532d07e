/*
 * Fills one row of the round history list from a BigSmallHistory record. It formats the bet totals
 * and refunds and derives the result label from the dice.
 */
using UnityEngine;
using UnityEngine.UI;
using epic.common;

namespace BrareVo.TrenDuoi
{
    public class TrenDuoiItemHistoryScript : MonoBehaviour
    {
        [SerializeField]
        private Text textSession;

        [SerializeField]
        private Text textTime;

        [SerializeField]
        private Text textBetHight;

        [SerializeField]
        private Text textBetLow;

        [SerializeField]
        private Text textRefun;

        [SerializeField]
        private Text textResult;

        [SerializeField]
        private Text textWin;

        public void SetData(GameProtocol.MBS.BigSmallHistory history)
        {
            textSession.text = "#" + history.GameSession;
            textTime.text = history.CreateTime;
            textBetHight.text = Utils.formatNumber(history.TotalBigBet);
            textBetLow.text = Utils.formatNumber(history.TotalSmallBet);
            textRefun.text = "Trên: " + Utils.abbreviateNumber(history.TotalBigRefund) + "\nDưới: " + Utils.abbreviateNumber(history.TotalSmallRefund);


            int resultNumber = 0;
            foreach (var item in history.Dices)
            {
                resultNumber += item;
            }
            // The dice sum decides the label: 11 or more gets "Trên" and anything lower gets
            // "Dưới". Example: dice 3, 4 and 5 sum to 12, shown as "12 Điểm Trên".
            textResult.text = resultNumber + " Điểm " + (resultNumber >= 11 ? "Trên" : "Dưới");
            textWin.text = Utils.formatNumber(history.WinCash);
        }
    }
}
