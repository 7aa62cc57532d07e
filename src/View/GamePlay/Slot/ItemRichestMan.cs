/*
 * Fills one row of the top-winners list. InitData first hides all three rank badges and the rank
 * text. Ranks 0 to 2 then show the Top1, Top2 or Top3 image. Higher ranks show the one-based
 * number as text. The account name and the formatted win amount are filled in for every rank.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Utilites;

namespace View.GamePlay.Slot
{
    public class ItemRichestMan : MonoBehaviour
    {
        Text txtTimer, txtAccount, txtWin;
        Image top1, top2, top3;

        void Awake()
        {
            InitData();
        }

        void InitData()
        {
            txtTimer = transform.Find("txtTimer").GetComponent<Text>();
            txtAccount = transform.Find("txtAccount").GetComponent<Text>();
            txtWin = transform.Find("txtWin").GetComponent<Text>();
            top1 = transform.Find("Top1").GetComponent<Image>();
            top2 = transform.Find("Top2").GetComponent<Image>();
            top3 = transform.Find("Top3").GetComponent<Image>();
        }
        public void InitData(string account, long blind, long winmoney, int stt)
        {
            // Any exception, such as missing children, is swallowed, leaving the row as it was.
            try
            {
                // A null txtWin means the parameterless InitData has not run yet, so the child
                // lookups happen here.
                if (txtWin == null)
                    InitData();
                // Hiding everything first keeps a reused row from showing the badge of its
                // previous rank.
                txtTimer.gameObject.SetActive(false);
                top1.gameObject.SetActive(false);
                top2.gameObject.SetActive(false);
                top3.gameObject.SetActive(false);
                switch (stt)
                {
                    case 0:
                        top1.gameObject.SetActive(true);
                        break;
                    case 1:
                        top2.gameObject.SetActive(true);
                        break;
                    case 2:
                        top3.gameObject.SetActive(true);
                        break;
                    // stt is zero-based: stt 5 shows the text "6".
                    default:
                        txtTimer.gameObject.SetActive(true);
                        txtTimer.text = string.Format("{0}", stt + 1);
                        break;
                }
                txtAccount.text = account;
                txtWin.text = MoneyHelper.FormatNumberAbsolute(winmoney);

            }
            catch
            {
            }
             
        }
    }
}
