/*
 * Backs the register popup: four inputs, a captcha image and buttons whose actions all go to
 * LoginSceneViewScript.Instance rather than to a controller of its own. Opening the popup asks for
 * a fresh captcha, the image arrives through ShowCaptchaImage and is downloaded in a coroutine,
 * and sign-up checks the trimmed fields before sending username, password and captcha. Every
 * failed check and every opening asks for a new captcha.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using CoUp.View;
using System.Text.RegularExpressions;
using BrareVo.LoginScene.View;
using Interface;

namespace BrareVo.Home.Register {
	/// <summary>
	/// popup Register view
	/// </summary>
	public class RegisterViewScript : CoreBase.ViewScript {
		[SerializeField]
		private InputField inputUsername;

		[SerializeField]
		private InputField inputPassword;

		[SerializeField]
		private InputField inputConfirmPassword;

		[SerializeField]
		private InputField inputCaptcha;

		[SerializeField]
		private UnityEngine.UI.Image imgCaptcha;

		[SerializeField]
		private CoUp.View.UIButton btnRefreshCaptcha;

		[SerializeField]
		private CoUp.View.UIButton btnSignUp;

		[SerializeField]
		private CoUp.View.UIButton btnLoginFB;

        [SerializeField]
        private UIButton btnForgotPassword;

		private Regex reg_username = new Regex ("^[0-9a-zA-Z_.]{6,15}");
		private Regex reg_password = new Regex ("^[0-9a-zA-Z]{6,15}");
        private Regex reg_email = new Regex("^[0-9a-zA-Z]{6,30}");

		private float TIME_SHOW_UP = 0.3f;

		private List<InputField> listInput = new List<InputField> ();

		/// <summary>
		/// No controller is made for this view; its requests go through the login scene singleton
		/// instead.
		/// </summary>
		protected override IController CreateController()
		{
			return null;
		}

		protected override void InitGameScriptInStart ()
		{
			AddButtonListener ();

			listInput.Clear ();
			listInput.Add (inputUsername);
			listInput.Add (inputPassword);
			listInput.Add (inputConfirmPassword);
			listInput.Add (inputCaptcha);
		}

		private void AddButtonListener ()
		{
			if (btnRefreshCaptcha != null) {
				btnRefreshCaptcha.onClick.AddListener (BtnRefreshCaptchaClicked);
			}

			if (btnSignUp != null) {
				btnSignUp.onClick.AddListener (BtnSignUpClicked);
			}

			if (btnLoginFB != null) {
				btnLoginFB.onClick.AddListener (BtnLoginFBClicked);
			}

            if (btnForgotPassword != null)
            {
                btnForgotPassword.onClick.AddListener(BtnForgotPasswordClicked);
            }

			// Focus moves on only when the edit ended with Return or keypad Enter in this frame,
			// walking from username to password, confirmation, then captcha. Leaving a field by
			// clicking elsewhere does not move focus.
			inputUsername.onEndEdit.AddListener (delegate (string str) {
				if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter)) {
					inputPassword.ActivateInputField ();
				}
			});
			inputPassword.onEndEdit.AddListener (delegate (string str) {
				if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter)) {
					inputConfirmPassword.ActivateInputField ();
				}
			});
			inputConfirmPassword.onEndEdit.AddListener (delegate (string str) {
				if (Input.GetKeyDown (KeyCode.Return) || Input.GetKeyDown (KeyCode.KeypadEnter)) {
					inputCaptcha.ActivateInputField ();
				}
			});

			inputCaptcha.onEndEdit.AddListener (delegate (string str) {

			});
		}

		public void ShowCaptchaImage(string url)
		{
			StartCoroutine (LoadCapcha (url));
		}
			
		/// <summary>
		/// An empty or null url skips the download, and the coroutine just waits one frame.
		/// </summary>
		IEnumerator LoadCapcha(string url)
		{
            if (!string.IsNullOrEmpty(url))
            {
                WWW www = new WWW(url);
                yield return www;

                if (string.IsNullOrEmpty(www.error))
                {
                    if (imgCaptcha != null)
                    {
                        // The sprite takes a 150 by 80 rect from the texture's lower-left corner,
                        // with its pivot at that corner, so the downloaded image must be at least
                        // that size.
                        imgCaptcha.sprite = Sprite.Create(www.texture, new Rect(0, 0, 150, 80), Vector2.zero);
                    }
                }
                else
                {
                    Debug.LogError("LoadCapcha ERROR:: " + www.error);
                }
            }
			yield return null;
		}

		/// <summary>
		/// The typed captcha is cleared along with the request, since it was entered for the image
		/// being replaced.
		/// </summary>
		private void BtnRefreshCaptchaClicked ()
		{
			BrareVo.LoginScene.View.LoginSceneViewScript.Instance.RequestRefreshCaptchaClicked();
			inputCaptcha.text = string.Empty;
		}

		/// <summary>
		/// Checks stop at the first failure: each field is checked for emptiness in form order,
		/// then username length, then password length (both 6 to 15), then the match with the
		/// confirmation. For example, password "abcdef" with confirmation "abcdeg" passes the
		/// length checks and fails the match; the alert shows and a new captcha is requested.
		/// </summary>
		private void BtnSignUpClicked ()
		{
			string strUsername = inputUsername.text.Trim ();
			string strPassword = inputPassword.text.Trim ();
			string strPasswordConfirm = inputConfirmPassword.text.Trim ();
			string strCaptcha = inputCaptcha.text.Trim ();

				string strError = string.Empty;
				if (string.IsNullOrEmpty (strUsername)) {
					strError = "Tên đăng nhập không được bỏ trống";
				} else if (string.IsNullOrEmpty (strPassword)) {
					strError = "Mật khẩu không được bỏ trống";
				} else if (string.IsNullOrEmpty (strPasswordConfirm)) {
					strError = "Nhập lại mật khẩu không được bỏ trống";
				} else if (string.IsNullOrEmpty (strCaptcha)) {
					strError = "Mã xác thực không được bỏ trống";
				} else if (strUsername.Length < 6 || strUsername.Length > 15) {
					strError = "Tên đăng nhập phải từ 6-15 ký tự";
				} else if (strPassword.Length < 6 || strPassword.Length > 15) {
					strError = "Mật khẩu từ 6-15 ký tự không trùng với tên đăng nhập";
				} else if (strPassword != strPasswordConfirm) {
					strError = "Nhập lại mật khẩu không khớp";
				} else {
					Debug.Log ("OK NGON");
					BrareVo.LoginScene.View.LoginSceneViewScript.Instance.RequestRegisterClicked(strUsername, strPassword, strCaptcha);
				}

				if (!string.IsNullOrEmpty (strError)) {
					epic.common.AlertDialog.Create (strError).Show (epic.common.PopupViewScript.Effect.NORMAL);
					BtnRefreshCaptchaClicked ();
				}
				// This also runs on success, so the captcha field is always empty after a sign-up
				// attempt.
				inputCaptcha.text = string.Empty;
		}

		private void BtnLoginFBClicked ()
		{
			LoginSceneViewScript.Instance.BtnLoginFBClicked ();
		}

		public void BtnForgotPasswordClicked()
		{
			LoginSceneViewScript.Instance.BtnForgetPassClicked();
		}
			
		private void BtnCloseClicked ()
		{
			ShowPopup (false);
		}

		/// <summary>
		/// Opening requests a new captcha and clears the captcha field; closing empties all four
		/// fields.
		/// </summary>
		public void ShowPopup (bool isShow)
		{
			if (isShow) {
				BtnRefreshCaptchaClicked ();
			} else {
				ResetForm ();
			}
		}

		private void ResetForm ()
		{
			inputUsername.text = string.Empty;
			inputPassword.text = string.Empty;
			inputConfirmPassword.text = string.Empty;
			inputCaptcha.text = string.Empty;
		}
	}
}
