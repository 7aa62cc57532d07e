/*
 * Runs the change-password form. Get OTP asks for confirmation before requesting a code through
 * the account box view. Submit checks the fields in a fixed order, keeps only the first failing
 * message and shows it in one alert. When every check passes, it parses the OTP as an int and
 * sends the old and new passwords with it. Hiding the popup clears the password fields after the
 * close animation ends.
 */
using System;
using System.Text.RegularExpressions;
using DG.Tweening;
using epic.common;
using GameProtocol;
using UnityEngine;
using UnityEngine.UI;
using CoUp.View;
using Base.Utils;

namespace BrareVo.Home.AccountBox
{
    public class ChangePasswordScript : MonoBehaviour
    {
        [SerializeField]
        Button bgHide;
        [SerializeField]
        UIButton btnClose;
        [SerializeField]
        Transform container;
        [SerializeField]
        InputField inputOldPassword;
        [SerializeField]
        InputField inputNewPassword;
        [SerializeField]
        InputField inputConfirmPassword;
        [SerializeField]
        InputField inputOTP;
        [SerializeField]
        Button btnGetOTP;
        [SerializeField]
        UIButton btnSubmit;
        System.Text.RegularExpressions.Regex reg_password = new System.Text.RegularExpressions.Regex(@"^[0-9a-zA-Z]{6,15}");

        void Start()
        {
            if (btnClose != null)
            {
                btnClose.onClick.AddListener(BtnCloseClicked);
            }
            if (btnGetOTP)
            {
                btnGetOTP.onClick.AddListener(BtnGetOTPClicked);
            }
            if (btnSubmit)
            {
                btnSubmit.onClick.AddListener(BtnSubmitClicked);
            }
        }

        void BtnCloseClicked()
        {
            ShowPopup(false);
        }

        void BtnGetOTPClicked()
        {
            // The request goes out only when the dialog is dismissed with CONFIRM; any other
            // dismissal does nothing.
            ConfirmDialog _confirmDialog = ConfirmDialog.Create("Bạn có muốn lấy OTP? Phí dịch vụ 1000 Epic/ lần.");
            _confirmDialog.SetOnDismissedListener((_dialog) =>
            {
                if (_dialog.GetStatus() == ConfirmDialog.Status.CONFIRM)
                {
                    if (AccountBoxViewScript.Instance)
                    {
                        AccountBoxViewScript.Instance.RequestGetOTP(string.Empty);
                    }
                }
            });
            _confirmDialog.SetBtnConfirmTitle("Có");
            _confirmDialog.Show();
        }


        void BtnSubmitClicked()
        {
            string oldPassword = inputOldPassword.text.Trim();
            string newPassword = inputNewPassword.text.Trim();
            string confirmPassword = inputConfirmPassword.text.Trim();
            string otpCode = inputOTP.text.Trim();
            // Holds the first failed check; the alert near the end shows it, and an empty value
            // means the request path ran.
            string strError = string.Empty;
            // Empty fields are checked first, then the new password's length, then whether it
            // matches. For example, new "abc" with confirm "abd" reports the length error, not the
            // mismatch.
            if (string.IsNullOrEmpty(oldPassword))
            {
                strError = "Mật khẩu cũ không được bỏ trống";
            }
            else if (string.IsNullOrEmpty(newPassword))
            {
                strError = "Mật khẩu mới không được bỏ trống";
            }
            else if (string.IsNullOrEmpty(confirmPassword))
            {
                strError = "Nhập lại mật khẩu không được bỏ trống";
            }
            else if (string.IsNullOrEmpty(otpCode))
            {
                strError = "Mã xác thực không được bỏ trống";
            }
            else if (newPassword.Length < 6 || newPassword.Length > 15)
            {
                strError = "Mật khẩu mới từ 6-15 ký tự không trùng với tên đăng nhập";
            }
            else if (newPassword != confirmPassword)
            {
                strError = "Nhập lại mật khẩu không khớp";
            }
            else
            {
                Debug.Log("OK NGON");
                // Non-digit or too-large input, for example "12a" or "99999999999", is shown
                // as an error and the request is then not sent.
                int otpCodeInt;
                if (!int.TryParse(otpCode, out otpCodeInt))
                {
                    strError = "Mã xác thực không hợp lệ";
                }
                else if (AccountBoxViewScript.Instance)
                {
                    // Nickname and the other text fields are sent empty. When
                    // AccountBoxViewScript.Instance is missing, nothing is sent and no alert
                    // appears.
                    AccountBoxViewScript.Instance.RequestChangeInfor(string.Empty, oldPassword, newPassword, string.Empty, string.Empty, otpCodeInt);
                }
            }

            if (!string.IsNullOrEmpty(strError))
            {
                AlertDialog.Create(strError).Show();
            }
        }

        public void ShowPopup(bool isShow)
        {
            if (isShow)
            {
                // Unlike the nickname popup, the background turns on as soon as opening begins.
                bgHide.gameObject.SetActive(true);
                container.transform.localScale = new Vector3(1.5f, 1.5f, 0f);
                container.GetComponent<CanvasGroup>().alpha = 0;
                container.GetComponent<CanvasGroup>().DOFade(1, 0.2f);
                container.transform.DOScale(Vector3.one, 0.2f);
            }
            else
            {
                container.GetComponent<CanvasGroup>().DOFade(0f, 0.2f);
                // When the shrink-out finishes, scale is set to zero, the background is hidden and
                // the form is reset.
                container.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.2f).OnComplete(() =>
                {
                    container.transform.localScale = Vector3.zero;
                    bgHide.gameObject.SetActive(false);
                    ResetForm();
                });
            }
        }

        /// <summary>
        /// Clears the old, new and confirm password fields; the OTP input keeps its text.
        /// </summary>
        void ResetForm()
        {
            inputOldPassword.text = string.Empty;
            inputNewPassword.text = string.Empty;
            inputConfirmPassword.text = string.Empty;
        }
    }

}
