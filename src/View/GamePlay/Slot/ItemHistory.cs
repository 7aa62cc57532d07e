/*
 * Shows one row of the history list. UpdateData finds the child labels on first use, then fills in
 * the session, time, blind and win and remembers the row index. Clicking the detail button passes
 * that index to dlgClickItem.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using CoUp.View;
using Utilites;

namespace View.GamePlay.Slot
{
    public class ItemHistory : MonoBehaviour
    {
        Transform line;
        Text txtSession, txtTimer, txtBlind, txtWin;
        UIButton btnDetail;

        public ClickItem dlgClickItem;

        public void UpdateData(int _index, long session, string timer, int blind, long coin)
        {
            // Any exception, such as a missing child object, is swallowed, and the row may stay
            // partly filled.
            try
            {
                if (btnDetail == null)
                    Init();
                index = _index;
                txtSession.text = string.Format("#{0}", session);
                txtTimer.text = timer;
                txtBlind.text = MoneyHelper.FormatNumberAbsolute(blind);
                txtWin.text = MoneyHelper.FormatNumberAbsolute(coin);
                // The separator line shows on every row except the first (index 0).
                line.gameObject.SetActive(_index != 0);
            }
            catch
            {

            }
        }
        void Awake()
        {

        }
        void Init()
        {
            line = transform.Find("line");
            txtSession = transform.Find("txtSession").GetComponent<Text>();
            txtTimer = transform.Find("txtTimer").GetComponent<Text>();
            txtBlind = transform.Find("txtBlind").GetComponent<Text>();
            txtWin = transform.Find("txtWin").GetComponent<Text>();
            btnDetail = transform.Find("BtnDetail").GetComponent<UIButton>();
            // Clearing first leaves BtnClickItem as the only listener added from code, even if
            // Init runs again.
            btnDetail.onClick.RemoveAllListeners();
            btnDetail.onClick.AddListener(BtnClickItem);
        }
        /// <summary>
        /// Set by UpdateData and read when the button is clicked, so it reflects the most recent
        /// data shown in the row.
        /// </summary>
        int index;
        void BtnClickItem()
        {
            if (dlgClickItem != null)
            {
                dlgClickItem(index);
            }
        }

        public delegate void ClickItem(int index);
    }
}
