/*
 * Fills one history row for one of three record kinds (exchange, transfer or charging) and writes
 * only to the Text fields that are assigned. For exchange rows, the serial value decides whether
 * the row shows a status text or a detail button. That button opens a dialog built from the row's
 * data. The dialog either copies a code to the clipboard or sends a charging request through
 * AccountBoxViewScript.Instance. HistoryViewScript spawns the rows and calls the matching Update
 * method once for each record.
 */
using CoUp.View;
using epic.common;
using UnityEngine;
using UnityEngine.UI;
using Utilites;

namespace BrareVo.Home.AccountBox
{
    /// <summary>
    /// Row component on the prefabs that HistoryViewScript spawns from the object pool.
    /// </summary>
    public class HistoryItemScript : MonoBehaviour
    {
        public Text txtSTT;
        public Text txtTime;
        public Text txtMoney;
        public Text txtName;
        public Text txtState;
        public UIButton btnDetail;

        /// <summary>
        /// index is the 1-based row number. The seri value picks the branch: null or empty means a
        /// withdrawal request that shows its state text, the literal "code" means a generated code,
        /// and any other value means a card with a serial. For example, seri "" shows the state and
        /// hides the button, while seri "code" hides the state and makes the button open a copy
        /// dialog.
        /// </summary>
        public void UpdateExchangeInfor(int index, string id, string cardNum, string seri, string time, long price, string state)
        {
            if (txtSTT)
            {
                txtSTT.text = index.ToString();
            }

            if (txtTime)
            {
                txtTime.text = time;
            }

            if (txtMoney)
            {
                txtMoney.text = MoneyHelper.FormatAbsoluteWithoutUnit(price);
            }

            if (txtName)
            {
                txtName.text = id;

                if (string.IsNullOrEmpty(seri) && btnDetail != null)
                {
                    //Yeu cau rut
                    if (txtState)
                    {
                        txtState.gameObject.SetActive(true);
                        txtState.text = state;
                    }
                    btnDetail.gameObject.SetActive(false);
                }
                else if (seri == "code")
                {
                    //Da tao ma the
                    if (txtState)
                    {
                        txtState.gameObject.SetActive(false);
                    }
                    btnDetail.gameObject.SetActive(true);
                    // Clearing first means a reused row does not keep handlers from an earlier
                    // record, so each click opens one dialog.
                    btnDetail.onClick.RemoveAllListeners();
                    btnDetail.onClick.AddListener(() =>
                    {
                        string content = string.Format("Bạn đã tạo thành công {0}\nMã: {1}\nChúc bạn chơi game vui vẻ!", id, cardNum);
                        ConfirmDialog dialog = ConfirmDialog.Create(content);
                        dialog.SetOnDismissedListener((ConfirmDialog _confirmDialog) =>
                        {
                            if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM)
                            {
                                // Confirming copies the card code, and the confirm button is
                                // retitled to match.
                                UniClipboard.SetText(cardNum);
                            }
                        });
                        dialog.SetBtnConfirmTitle("Copy mã");
                        dialog.Show();
                    });
                }
                else
                {
                    //Da doi thu thanh cong
                    if (txtState)
                    {
                        txtState.gameObject.SetActive(false);
                    }
                    btnDetail.gameObject.SetActive(true);
                    btnDetail.onClick.RemoveAllListeners();
                    btnDetail.onClick.AddListener(() =>
                    {
                        string content = string.Format("Bạn đã đổi thưởng thành công Thẻ cào {0}\nSeri: {1}\nMã thẻ: {2}\nChúc bạn chơi game vui vẻ!", id, seri, cardNum);
                        ConfirmDialog dialog = ConfirmDialog.Create(content);
                        dialog.SetOnDismissedListener((ConfirmDialog _confirmDialog) =>
                        {
                            // The charging request is sent only if the account popup still exists.
                            // That request turns on the loading overlay.
                            if (_confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM && AccountBoxViewScript.Instance)
                            {
                                AccountBoxViewScript.Instance.RequestChargingCardTelcom(id, cardNum, seri, Utils.StringToInt(id));
                            }
                        });
                        dialog.SetBtnConfirmTitle("Nạp");
                        dialog.Show();
                    });
                }
            }
        }

        /// <summary>
        /// The transaction id is shown with a # prefix, so 1234 becomes "#1234". The receiver fills
        /// the state column.
        /// </summary>
        public void UpdateTransferInfor(string datetime, long transactionId, long transferMoney, long transferFee, string receiver)
        {
            if (txtSTT)
            {
                txtSTT.text = string.Format(@"#{0}", transactionId);
            }

            if (txtTime)
            {
                txtTime.text = datetime;
            }

            if (txtMoney)
            {
                txtMoney.text = MoneyHelper.FormatAbsoluteWithoutUnit(transferMoney);
            }

            if (txtName)
            {
                txtName.text = MoneyHelper.FormatAbsoluteWithoutUnit(transferFee);
            }

            if (txtState)
            {
                txtState.text = receiver;
            }
        }

        /// <summary>
        /// Both amounts are formatted without a unit, and the state column joins telco and card
        /// number, so telco "X" and card "123" give "X - 123".
        /// </summary>
        public void UpdateChargingInfor(int index, string datetime, long moneyNVD, long moneyKON, string telco, string cardNumber)
        {
            if (txtSTT)
            {
                txtSTT.text = index.ToString();
            }

            if (txtTime)
            {
                txtTime.text = datetime;
            }

            if (txtMoney)
            {
                txtMoney.text = MoneyHelper.FormatAbsoluteWithoutUnit(moneyNVD);
            }

            if (txtName)
            {
                txtName.text = MoneyHelper.FormatAbsoluteWithoutUnit(moneyKON);
            }

            if (txtState)
            {
                txtState.text = string.Format("{0} - {1}", telco, cardNumber);
            }
        }
    }
}
