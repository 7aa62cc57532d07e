/*
 * Drives the username and password login form. Start wires the three buttons and the field focus.
 * The login button checks the trimmed entries and either shows an alert or hands them to the login
 * scene, and ShowPopup fills or clears the form. Facebook login and forgotten password go straight
 * to LoginSceneViewScript.Instance, so that singleton must exist before these buttons are pressed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CoUp.View;
using System.Text.RegularExpressions;
using BrareVo.LoginScene.View;
using Facebook.Unity;

namespace BrareVo.Home.Login {
    public class LoginViewScript : MonoBehaviour {
        [SerializeField]
        private InputField inputUsername;

        [SerializeField]
        private InputField inputPassword;

        [SerializeField]
        private CoUp.View.UIButton btnLogin;

        [SerializeField]
        private CoUp.View.UIButton btnLoginFB;

        [SerializeField]
        private CoUp.View.UIButton btnForgotPassword;

        private Regex reg_username = new Regex("^[0-9a-zA-Z_]{6,15}");
        private Regex reg_password = new Regex("^[0-9a-zA-Z]{6,15}");

        private float TIME_SHOW_UP = 0.3f;

        private List<InputField> listInput = new List<InputField>();

        private void Awake()
        {
        }

        void Start()
        {
            if (btnLogin != null) btnLogin.onClick.AddListener(BtnLoginClicked);
            if (btnLoginFB != null) btnLoginFB.onClick.AddListener(BtnLoginFBClicked);
            if (btnForgotPassword != null) btnForgotPassword.onClick.AddListener(BtnForgotPasswordClicked);

            listInput.Clear();
            listInput.Add(inputUsername);
            listInput.Add(inputPassword);

            // Ending the username edit by any means, whether Enter or a click elsewhere, moves
            // focus to the password field.
            inputUsername.onEndEdit.AddListener(delegate (string str)
            {
                inputPassword.ActivateInputField();
            });
            inputPassword.onEndEdit.AddListener(delegate (string str)
            {
            });
        }

        private void ResetForm()
        {
            inputPassword.text = string.Empty;
        }

        public void BtnLoginFBClicked()
        {
            LoginSceneViewScript.Instance.LoginFBClick();
        }

        public void BtnForgotPasswordClicked()
        {
            LoginSceneViewScript.Instance.BtnForgetPassClicked();
        }

        private void BtnCloseClicked()
        {
            ShowPopup(false);
        }

        /// <summary>
        /// Checks stop at the first failure, so only one message is shown: empty fields first, then
        /// username length, then password length, each required to be 6 to 15 characters after
        /// trimming. For example "  abc  " trims to "abc", length 3, and gives the username-length
        /// error; a valid pair is sent as a GAME login and no alert appears.
        /// </summary>
        private void BtnLoginClicked()
        {
            string strUsername = inputUsername.text.Trim();
            string strPassword = inputPassword.text.Trim();

            string strError = string.Empty;
            if (string.IsNullOrEmpty(strUsername) || string.IsNullOrEmpty(strPassword))
            {
                strError = "Tên đăng nhập và mật khẩu không được bỏ trống";
            }
            else if (strUsername.Length < 6 || strUsername.Length > 15)
            {
                strError = "Tên đăng nhập phải từ 6-15 ký tự";
            }
            else if (strPassword.Length < 6 || strPassword.Length > 15)
            {
                strError = "Mật khẩu từ 6-15 ký tự không trùng với tên đăng nhập";
            }
            else
            {
                LoginSceneViewScript.Instance.RequestLoginClicked(strUsername, strPassword, AppConfig.ClientConfig.UserInfo.LoginType.GAME);
            }

            if (!string.IsNullOrEmpty(strError))
            {
                epic.common.AlertDialog.Create(strError).Show(epic.common.PopupViewScript.Effect.NORMAL);
            }
        }

        private void BgHideClicked()
        {
            ShowPopup(false);
        }

        /// <summary>
        /// Opening prefills the username saved in PlayerPrefs under "uname" when one exists and
        /// otherwise leaves the field as it is. Closing clears only the password, so the username
        /// stays for the next opening.
        /// </summary>
        public void ShowPopup(bool isShow)
        {
            if (isShow)
            {
                string userName = PlayerPrefs.GetString("uname", string.Empty);
                if (!string.IsNullOrEmpty(userName))
                {
                    inputUsername.text = userName;
                }
            }
            else
            {
                ResetForm();
            }
        }
    }
}
