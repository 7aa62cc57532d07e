/*
 * Shows one round of the player's own bet history: the session, the total, up to 29 door/amount
 * rows and three dice faces. The session and total Text objects are found by child name on first
 * use instead of being assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CoreBase;
using Controller.GamePlay.TaiXiu;
using Interface;
using Utilites;
using DG.Tweening;

namespace View.GamePlay.TaiXiu
{
    public class ItemTaiXiuHistoryMyBet : MonoBehaviour
    {
         Text txtSession, txtTotalMoney;
        [SerializeField]
         Text[] txtDoor,txtMoneyBet;
        [SerializeField]
         Image[] imgDices;

        public void ShowDetail(long session,long totalmoney,string[]doorbet,byte[]dices, Dictionary<byte, string> dictionary)
        {
            // The first call looks up the children "txtSession" and "txtResult"; later calls reuse
            // them.
            if (txtTotalMoney == null)
            {
                InitData();
            }

            txtSession.text = string.Format("#{0}",session);
            txtTotalMoney.text = MoneyHelper.FormatNumberAbsolute(totalmoney);

            // Blanks all 29 rows first, so txtDoor and txtMoneyBet need at least 29 entries each.
            for (int i = 0 ; i < 29; i++)
            {
                this.txtDoor[i].text = string.Empty;
                this.txtMoneyBet[i].text = string.Empty;
            }

            for (int i = 0 ; i < doorbet.Length; i++)
            {
                string[] door = doorbet[i].Split('-');
                // Each entry reads "door-amount": "3-5000" shows mapDoor[3] and "5000" in row i.
                // An entry without exactly one hyphen leaves its row blank.
                if (door.Length == 2)
                {
                    txtDoor[i].text = dictionary[byte.Parse(door[0])];
                    txtMoneyBet[i].text = door[1];
                }
            }

            for (int i = 0 ; i < 3; i++)
            {
                TaiXiuViewScript.Instance.GetAtlasDice(imgDices[i], dices[i]);
            }
        }

        void Awake() { }

        void InitData()
        {
            txtSession = transform.Find("txtSession").GetComponent<Text>();
            txtTotalMoney = transform.Find("txtResult").GetComponent<Text>();
        }
    }
}
