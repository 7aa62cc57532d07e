/*
 * Shows one entry of a richest-players list: a time, an account name, two amounts formatted by
 * MoneyHelper, and a detail text. Labels are found by child name in Awake. The public InitData
 * finds them again if the detail label is still unset.
 */
using UnityEngine;
using UnityEngine.UI;
using Boomlagoon.JSON;
using Utilites;

namespace View.GamePlay.GreyhoundRacing
{
    public class GreyhoundRacingItemRichestMan : MonoBehaviour
    {
        private Text txtTimer;
        private Text txtAccount;
        private Text txtBlind;
        private Text txtWin;
        private Text txtDetail;

        void Awake()
        {
            InitData();
        }

        void InitData()
        {
            txtTimer = this.transform.Find("txtTimer").GetComponent<Text>();
            txtAccount = this.transform.Find("txtAccount").GetComponent<Text>();
            txtBlind = this.transform.Find("txtBlind").GetComponent<Text>();
            txtWin = this.transform.Find("txtWin").GetComponent<Text>();
            txtDetail = this.transform.Find("txtDetail").GetComponent<Text>();
        }

        public void InitData(string timmer,string account, long blind, long winmoney,string detail)
        {
            // Any exception while finding labels or setting text is caught and ignored. Labels set
            // before the failure keep their new text, and the rest keep their old text.
            try
            {
                // txtDetail is found last, so null means the lookups have not all succeeded.
                if (txtDetail == null)
                    InitData();
                
                txtTimer.text = timmer;
                txtAccount.text = account;
                txtBlind.text = Utilites.MoneyHelper.FormatNumberAbsolute(blind);
                txtWin.text = Utilites.MoneyHelper.FormatNumberAbsolute(winmoney);
                txtDetail.text = detail;
            }
            catch
            {

            }
        }
    }
}
