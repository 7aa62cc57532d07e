/*
 * Drives the login screen by switching between the main buttons, the login panel and the register
 * panel. Button presses and Facebook or Twitter sign-ins become named requests for a
 * LoginSceneController, and replies come back through handlers registered in Awake. A completed
 * registration (once confirmed), a Facebook or trial registration, and a Twitter registration
 * reply all end in RequestLoginClicked. A login success then loads the next scene. A shared
 * loading overlay is usually raised before a request and lowered by the reply, error or cancel.
 * Twitter sign-in also keeps resending its request every three seconds until a reply sets
 * isCallLoginTwitter.
 */
using UnityEngine;
using System.Collections;
using System;
using BrareVo.Home.Login;
using BrareVo.Home.Register;
using BrareVo.LoginScene.Controller;
using BrareVo.Utilities.Facebook;
using Facebook.Unity;
using static AppConfig.ClientConfig;
using UnityEngine.UI;
using GameProtocol.ATH;
using CoreBase;
using System.Collections.Generic;
using Candlelight.UI;
using CoUp;
using CoUp.View;
using SimpleJSON;

namespace BrareVo.LoginScene.View
{
	public class LoginSceneViewScript : ScreenScript
	{
		#region SINGLETON SUPPORT

		/// <summary>
		/// Set by the first instance to wake and cleared in DestroyGameScript; the Facebook and
		/// Twitter callbacks reach the view through it.
		/// </summary>
		public static LoginSceneViewScript Instance;

		#endregion

		#region VARIABLES WIDGET INDEX DEFINITION

		/// <summary>
		/// Records which panel is showing, so that BtnBackClicked can choose between closing a
		/// panel and quitting the app.
		/// </summary>
		private enum LoginSceneWidget : byte
		{
			MainWidget = 0,
			LoginWidget = 1,
			RegisterWidget = 2
		}

		#endregion

		#region VARIABLES UNITY COMPONENT

		[Header("HEADER")]
		[SerializeField]
		private UIButton btnBack;
		[SerializeField]
		private UIButton btnPhoneSupport;
		[SerializeField]
		private UIButton btnFanpage;

		[Header("WIDGETS")]
		[SerializeField]
		private GameObject widgetMainButtons = null;
		[SerializeField]
		private LoginViewScript _loginScript = null;
		[SerializeField]
		private RegisterViewScript _registerScript = null;

		[Header("BUTTONS")]
		[SerializeField]
		private UIButton btnPlayNow;
		[SerializeField]
		private UIButton btnOpenLogin;
		[SerializeField]
		private UIButton btnOpenRegister;
		[SerializeField]
		private UIButton btnLoginWithTwitter;
		[SerializeField]
		private UIButton btnMainLoginFB;
		[SerializeField]
		private UIButton btnLoginFB;
		[SerializeField]
		private UIButton btnRegisterFB;
		[SerializeField]
		private UIButton btnForgetPass;

		#endregion

		#region VARIABLES SUPPORT

		/// <summary>
		/// Filled from the Graph reply in GetFBDataCallback; only Id, Name, Firstname, Lastname and
		/// Avatar are sent on in the login request.
		/// </summary>
		public class Profile
		{
			public string Firstname
			{
				get;
				set;
			}

			public string Lastname
			{
				get;
				set;
			}

			public string Id
			{
				get;
				set;
			}

			public string Name
			{
				get;
				set;
			}

			public string Email
			{
				get;
				set;
			}

			public string Link
			{
				get;
				set;
			}

            public bool Verified
			{
				get;
				set;
			}
           
            public string Gender
			{
				get;
				set;
			}


            public string Avatar
			{
				get;
				set;
			}

			public string Locale
			{
				get;
				set;
			}
		}

        /// <summary>
        /// Kept in step with the active panel: set to MainWidget in Start and changed by the open
        /// and back handlers.
        /// </summary>
        private LoginSceneWidget currentActiveWidget;
		private FacebookHelper FB;
		private bool minibutton;
		/// <summary>
		/// Becomes true once a Twitter registration reply has arrived for the current attempt;
		/// LoopLoginTwitter resends only while it is false.
		/// </summary>
		private bool isCallLoginTwitter;
		// TWITTER 
		private TwitterKit.Unity.TwitterSession curTwitterSession;
		/// <summary>
		/// Handle of the pending Twitter resend; it is replaced on each send and stopped and
		/// cleared when the reply arrives.
		/// </summary>
		private Coroutine coroutineLoopLoginTwitter;
		#endregion

		#region REGISTER CALLBACK IMPLEMENTATION

		/// <summary>
		/// Every request method casts Controller back to LoginSceneController, so the controller
		/// must stay of this type.
		/// </summary>
		protected override Interface.IController CreateController()
		{
			return new LoginSceneController (this);
		}

		#endregion

		#region RUNTIME EVENTS CYCLE

		protected override void InitGameScriptInAwake ()
		{
			base.InitGameScriptInAwake ();
			// Only the first instance claims the static slot; a later one keeps running but cannot
			// be reached through Instance.
			if (Instance == null) {
				Instance = this;
               
			}
			
			// These handlers receive an object array and cast its entries by position, so the
			// sender must pass values in the order each handler reads them.
			RegisterUpdateEvent(OnLoginSuccess);
			RegisterUpdateEvent(OnRegisterSuccess);
			RegisterUpdateEvent(OnRegisterFBSuccess);
			RegisterUpdateEvent(OnRegisterTrialSuccess);
			RegisterUpdateEvent (ShowCaptchaImage);
			InitFacebook();

            // Hides the mini-game button while the login screen is open, if that button exists.
            if(BrareVo.Home.ButtonMiniGameScript.Instance)
                BrareVo.Home.ButtonMiniGameScript.Instance.btnButton.gameObject.SetActive(false);

            RuntimeVariables.IS_APP_FIRST_RUN = false;
        }


		protected override void InitGameScriptInStart()
		{
			base.InitGameScriptInStart ();
			// Listeners are wired in Start, and the main panel is taken as the starting state.
			AddButtonListeners();
			currentActiveWidget = LoginSceneWidget.MainWidget;
		}

        protected override void DestroyGameScript() {
            base.DestroyGameScript();
            // Clearing the reference lets later callbacks that test Instance see null instead of a
            // destroyed view.
            Instance = null;
        }
        #endregion

        #region BUTTON LISTENERS IMPLEMENTATION

        /// <summary>
        /// Optional buttons are wired only when assigned in the inspector; the Twitter button is
        /// wired without a check, so it has to be assigned.
        /// </summary>
        private void AddButtonListeners()
		{
			if (btnBack) {
				btnBack.onClick.AddListener(BtnBackClicked);
			}
			if (btnPhoneSupport) {
				btnPhoneSupport.onClick.AddListener (BtnPhoneSupportClicked);
			}
			if (btnFanpage) {
				btnFanpage.onClick.AddListener (BtnFanpageClicked);
			}
			if (btnPlayNow) {
				btnPlayNow.onClick.AddListener(BtnPlayNowClicked);
			}
			if (btnOpenLogin) {
				btnOpenLogin.onClick.AddListener(BtnOpenLoginClicked);
			}
			if (btnOpenRegister) {
				btnOpenRegister.onClick.AddListener(BtnOpenRegisterClicked);
			}

			if (btnMainLoginFB) {
                btnMainLoginFB.onClick.AddListener (BtnLoginFBClicked);
			}

			if (btnForgetPass) {
				btnForgetPass.onClick.AddListener (BtnForgetPassClicked);
			}
				
			btnLoginWithTwitter.onClick.AddListener (BtnLoginTwitterClicked);
		}

		/// <summary>
		/// From the main panel, Back quits the app. From the login or register panel, it closes
		/// that popup, shows the main buttons, hides both panels and returns the state to
		/// MainWidget.
		/// </summary>
		private void BtnBackClicked()
		{
			switch (currentActiveWidget) {
			
			case LoginSceneWidget.MainWidget:
				{
					Application.Quit ();
				}
				break;
			case LoginSceneWidget.LoginWidget:
				{
					_loginScript.ShowPopup (false);
					widgetMainButtons.SetActive (true);
					_loginScript.gameObject.SetActive (false);
					_registerScript.gameObject.SetActive (false);
					currentActiveWidget = LoginSceneWidget.MainWidget;
				}
				break;
			case LoginSceneWidget.RegisterWidget:
				{
					_registerScript.ShowPopup (false);
					widgetMainButtons.SetActive (true);
					_loginScript.gameObject.SetActive (false);
					_registerScript.gameObject.SetActive (false);
					currentActiveWidget = LoginSceneWidget.MainWidget;
				}
				break;

			}
		}

		/// <summary>
		/// Reads the hotline stored under the home key of the data dispatcher and opens it as a tel
		/// URL so the device can dial it.
		/// </summary>
		private void BtnPhoneSupportClicked() {
			string hotline = (string)global::Utilities.Custom.DataDispatcher.Instance ().GetExtra (AppConfig.GameConfig.KeyDatadispatcher.HOME,
				AppConfig.GameConfig.KeyDatadispatcher.HOTLINE, null);
			Application.OpenURL(string.Format("tel://{0}", hotline));
		}

		/// <summary>
		/// Opens the fan-page address stored in the data dispatcher under the home key.
		/// </summary>
		private void BtnFanpageClicked() {
			string hotline = (string)global::Utilities.Custom.DataDispatcher.Instance ().GetExtra (AppConfig.GameConfig.KeyDatadispatcher.HOME,
				AppConfig.GameConfig.KeyDatadispatcher.FANPAGE_URL, null);
			Application.OpenURL (hotline);
		}

		private void BtnPlayNowClicked()
		{
            // The overlay goes up before the play-now request is sent; a later reply handler such
            // as ShowAlertDialog or the login-success scene load takes it down.
            epic.common.Static.Instance.ShowLoading (true, 30.0f);
			((LoginSceneController)Controller).OnHandleUIEvent ("Request_PlayNowATH7");
		}

		private void BtnOpenLoginClicked()
		{
			// The state is recorded first so that Back knows which popup to close; the main
			// buttons are then swapped for the login panel.
			currentActiveWidget = LoginSceneWidget.LoginWidget;
			_loginScript.ShowPopup (true);
			widgetMainButtons.SetActive(false);
			_loginScript.gameObject.SetActive (true);
			_registerScript.gameObject.SetActive (false);
		}

		private void BtnOpenRegisterClicked()
		{
			// Same pattern as opening login: the state is recorded first, then the register panel
			// replaces the main buttons.
			currentActiveWidget = LoginSceneWidget.RegisterWidget;
			_registerScript.ShowPopup (true);
			widgetMainButtons.SetActive(false);
			_loginScript.gameObject.SetActive (false);
			_registerScript.gameObject.SetActive (true);
		}
       
		/// <summary>
		/// The main-screen Facebook button reuses the Facebook flow of the login panel.
		/// </summary>
		public void BtnLoginFBClicked()
		{ 
			_loginScript.BtnLoginFBClicked ();
		}
        
		/// <summary>
		/// A forgotten password is handled by calling the support hotline.
		/// </summary>
		public void BtnForgetPassClicked()
		{
			BtnPhoneSupportClicked ();
		}

        #endregion
        #region NETWORK RESPONSE METHODS
        /// <summary>
        /// Form login, registrations, Facebook, Twitter and trial accounts all end here; loginType
        /// tells the controller which kind of account the credentials belong to. Nothing is sent,
        /// and no overlay is shown, when there is no controller.
        /// </summary>
        public void RequestLoginClicked(string username, string password, UserInfo.LoginType loginType) {
			Debug.Log ("RequestLoginClicked");
			if (Controller != null) {
                epic.common.Static.Instance.ShowLoading (true, 30.0f);
                ((LoginSceneController)Controller).OnHandleUIEvent ("Request_LoginATH0", username, password, loginType);
			}
		}


		/// <summary>
		/// Sends the registration form together with the captcha answer; no loading overlay is
		/// raised for this request.
		/// </summary>
		public void RequestRegisterClicked(string username, string password,string captcha)
		{
			((LoginSceneController)Controller).OnHandleUIEvent ("Request_RegisterATH1", username, password,captcha);
		}

		/// <summary>
		/// Forwards the Facebook profile values collected by GetFBDataCallback; the call is skipped
		/// when there is no controller.
		/// </summary>
		public void RequestLoginFBClicked(string facebookID, string fullname, string firstname, string lastname, string avatar)
        {
            if (Controller != null)
            {
                ((LoginSceneController)Controller).OnHandleUIEvent("Request_LoginFacebookATH5",
                    facebookID, fullname, firstname, lastname, avatar);
            }
        }

		/// <summary>
		/// Asks the controller for a new captcha; ShowCaptchaImage passes any received image path
		/// to the register panel.
		/// </summary>
		public void RequestRefreshCaptchaClicked()
		{
            ((LoginSceneController)Controller).OnHandleUIEvent("Request_GetCaptchaATH6");
        }

		/// <summary>
		/// The overlay is always lowered, so this also closes off a failed request; a null or empty
		/// message shows no dialog.
		/// </summary>
		public void ShowAlertDialog(string msg)
		{
            epic.common.Static.Instance.ShowLoading (false, 30.0f);

			if (!string.IsNullOrEmpty (msg)) {
                epic.common.AlertDialog.Create(msg)
                    .Show(epic.common.PopupViewScript.Effect.NORMAL);
			}
		}

		private void OnLoginSuccess(params object[] param)
		{
            epic.common.Static.Instance.ShowLoading(true, 30.0f);
            // The overlay is shown again and stays up until the home scene (the landing scene while
            // the login reply counts down) has loaded.
            bool landing = epic.scene.LandingSceneScript.TIME_COUNTDOWN > 0;
            // The tag and the scene name are chosen from the same flag, so they always match. For
            // example, with TIME_COUNTDOWN at 5 the landing scene loads, and at 0 or below the
            // home scene loads.
            LoadAssetBundle.LoadScene(landing ? AssetBundles.TagAssetBundle.Tag_Scene.TAG_SCENE_LANDING : AssetBundles.TagAssetBundle.Tag_Scene.TAG_SCENE_HOME, landing ? AssetBundles.TagAssetBundle.SceneName.LANDING_SCENE : AssetBundles.TagAssetBundle.SceneName.HOME_SCENE, ()=> {
                epic.common.Static.Instance.ShowLoading(false, 30.0f);
            }, 0.2f);

        }

		/// <summary>
		/// param holds the message, username and password, in that order. The player is logged in
		/// with those credentials only if they confirm the dialog; any other dismissal leaves them
		/// on this screen.
		/// </summary>
		private void OnRegisterSuccess(params object[] param)
		{
			string msg = (string)param [0];
			var uname = (string)param [1];
			var pass = (string)param [2];

            epic.common.ConfirmDialog confirmDialog = epic.common.ConfirmDialog.Create(msg);
            confirmDialog.SetOnDismissedListener(
                (epic.common.ConfirmDialog _confirmDialog) => {
                    if (_confirmDialog.GetStatus() == epic.common.ConfirmDialog.Status.CONFIRM)
                    {
                        RequestLoginClicked(uname, pass, UserInfo.LoginType.GAME);
                    }
                }
            );
            confirmDialog.Show(epic.common.PopupViewScript.Effect.NORMAL);
        }

		/// <summary>
		/// A Facebook registration reply gives an id and a password, which are used at once for a
		/// FACEBOOK login without asking the player.
		/// </summary>
		private void OnRegisterFBSuccess(params object[] param)
		{
			var id = (string)param [0];
			var pass = (string)param [1];

			RequestLoginClicked(id, pass, UserInfo.LoginType.FACEBOOK);

		}


		public void OnRegisterTwitterSuccess(GameProtocol.ATH.ATH10_Response response)
		{
			// The first reply of an attempt stops the resend loop and sets the flag, so the loop
			// cannot send another request.
			if (!isCallLoginTwitter && coroutineLoopLoginTwitter != null) {
				isCallLoginTwitter = true;
				if (Instance != null)
				{ Instance.StopCoroutine(coroutineLoopLoginTwitter); }
				coroutineLoopLoginTwitter = null;
			}

			Debug.Log ("OnRegisterTwitterSuccess");

			// A non-zero error code shows the server message and stops there; 0 logs in with the
			// returned credentials.
			if (response.ErrorCode != 0) {
				ShowAlertDialog (response.ErrorMsg);
				return;
			}

			RequestLoginClicked (response.Username, response.Password, UserInfo.LoginType.TWITTER);

		}

		/// <summary>
		/// Trial-account credentials lead straight into a TRIAL login.
		/// </summary>
		private void OnRegisterTrialSuccess(params object[] param)
		{
			var id = (string)param [0];
			var pass = (string)param [1];

			RequestLoginClicked (id, pass, UserInfo.LoginType.TRIAL);
		}

        
        /// <summary>
        /// param[0] is the path of the captcha image.
        /// </summary>
        private void ShowCaptchaImage(params object[] param) {
			string path = (string)param [0];
			_registerScript.ShowCaptchaImage (path);
		}

        #endregion

        #region FACEBOOK IMPLEMENTATION

        /// <summary>
        /// Keeps the shared Facebook helper; every Facebook call below goes through FB.
        /// </summary>
        private void InitFacebook()
        {
            FB = FacebookHelper.Instance;
        }
		#endregion

		#region FASTFOOD
		public void LoginFBClick()
		{
			Debug.Log ("BtnLoginFBClicked");
            epic.common.Static.Instance.ShowLoading (true, 30.0f);
			// With a token from an earlier session, the login dialog is skipped and the flow goes
			// straight to the permission check; otherwise the SDK login runs and calls back into
			// OnFacebookLogin.
			if (AccessToken.CurrentAccessToken != null) {
				FB.CheckFriendPermission (HandleCheckPermissionListener);
			} else {
				FB.LoginFB (this.OnFacebookLogin); 
			}
		}

		private void OnFacebookLogin(ILoginResult result)
		{
			// Nếu đã có kết nối trước đó từ lần đăng nhập trước, ko cần login nữa
			if (FB.IsLoggedIn)
			{
				FB.CheckFriendPermission( HandleCheckPermissionListener);
			}
			else{
			
				// When the SDK reports no login, the error is only logged (or a cancel is logged
				// as such), and in either case the overlay is lowered so the player can try again.
				Dictionary<string, object> packetResult = new Dictionary<string, object>();
				if (!string.IsNullOrEmpty(result.Error))
				{
					packetResult.Add("msg", result.Error);
					Debug.LogError("OnFacebookLogin, ERROR: " + result.Error);
				}
				else
				{
					Debug.LogError("Cancel Login");
				}

                epic.common.Static.Instance.ShowLoading (false, 30.0f);
			}
		}

		/// <summary>
		/// Parameterless form that goes straight to the permission check.
		/// </summary>
		private void OnFacebookLogin()
		{
			FB.CheckFriendPermission(HandleCheckPermissionListener);
		}

		private void HandleCheckPermissionListener(bool passAble){
			// Whatever the permission result, the profile is requested from /me with id, name,
			// verified, first and last name and email; the reply arrives in GetFBDataCallback.
			FB.API("/me?fields=id,name,verified,first_name,last_name,email",HttpMethod.GET, GetFBDataCallback);			
		}



		/// <summary>
		/// Logs the outcome of a Graph call: the error text when one is set, otherwise the raw
		/// reply.
		/// </summary>
		private void RemovePermissionCallback(IGraphResult result)
		{
			if (!string.IsNullOrEmpty (result.Error)) {
				Debug.Log ("Error Response:\n" + result.Error);
			} else {        	
				Debug.Log ("RemovePermissionCallback was successful!");
				Debug.Log ("Result: " + result.RawResult);
			}
		}

		private void GetFBDataCallback(IGraphResult result)
		{
            epic.common.Static.Instance.ShowLoading (false, 30.0f);
			Debug.Log ("LOGIN FB SUCCESS");
			// The raw Graph reply is parsed with SimpleJSON; the overlay was lowered above, before
			// parsing.
			SimpleJSON.JSONNode jsonNode = SimpleJSON.JSON.Parse(result.RawResult);
			Debug.Log("LoginViewScript: GetFBDataCallback id: " + (string)jsonNode["id"]);
			Profile profile = new Profile();
			profile.Id = (string)jsonNode["id"];
			profile.Name = (string)jsonNode["name"];
			profile.Firstname = (string)jsonNode["first_name"];
			profile.Lastname = (string)jsonNode["last_name"];
			// A missing email becomes an empty string, so the profile never holds null there.
			if (jsonNode["email"]!=null) {
				profile.Email = (string)jsonNode["email"];
			} else{
				profile.Email = string.Empty;
			}
			if (jsonNode["verified"].Equals("true")) {
				profile.Verified = true;

			} else if (jsonNode["verified"].Equals("false")) {
				profile.Verified=false;
			}

			profile.Link = (string)jsonNode["link"];
			profile.Gender = (string)jsonNode["gender"];
          
			// The avatar is the Graph picture address for the user id at 200 by 200 pixels; for id
			// 123, the id segment of the address is 123.
			profile.Avatar = @"https://graph.facebook.com/" + profile.Id + "/picture?" + "width=200" + @"&" + "height=200";
			profile.Locale = (string)jsonNode["locale"];

			// Goes through the static Instance rather than this to send the five values the server
			// login needs.
			LoginSceneViewScript.Instance.RequestLoginFBClicked(profile.Id,profile.Name,profile.Firstname, profile.Lastname, profile.Avatar);
		}

		/// <summary>
		/// Loads the player's Facebook friends, copies their names into an array of the same length
		/// and logs each one; nothing happens when loading fails.
		/// </summary>
		private void SendFullFBFriendsInGame(string userName)
		{
			FB.LoadFBFriends((isSuccess, friendList) =>
				{
					if (isSuccess)
					{
						string[] arrayFriend = new string[friendList.Count];

						for (int i = 0; i < arrayFriend.Length; i++)
						{
							arrayFriend[i] = friendList[i].FacebookName;

							Debug.Log("UserName FB : " + friendList[i].FacebookName + " ------ : " + arrayFriend[i]);
						}

					}
				});
		}
		#endregion

		#region TWITTER

		public void BtnLoginTwitterClicked()
		{
            // Starts a fresh attempt by clearing the saved session and the reply flag, then raises
            // the overlay and opens the Twitter login, which reports to LoginCompleteWithCompose
            // or LoginTwitterFail on Instance.
            curTwitterSession = null;
			isCallLoginTwitter = false;
            epic.common.Static.Instance.ShowLoading(true, 30.0f);
            Debug.Log("startLogin()");
            TwitterKit.Unity.Twitter.Init ();
            TwitterKit.Unity.Twitter.LogIn (Instance.LoginCompleteWithCompose, Instance.LoginTwitterFail);
        }

		/// <summary>
		/// Lowers the overlay and shows the error message from the Twitter kit in an alert.
		/// </summary>
		public void LoginTwitterFail(TwitterKit.Unity.ApiError error){
            epic.common.Static.Instance.ShowLoading (false, 30.0f);

			Debug.Log ("Twitter Login error");
			Debug.Log (error.message);
		
            epic.common.AlertDialog alertDialog = epic.common.AlertDialog.Create(string.Empty);
            alertDialog.SetMessage(error.message);
            alertDialog.Show(epic.common.PopupViewScript.Effect.NORMAL);
		}

		public void LoginCompleteWithCompose(TwitterKit.Unity.TwitterSession session)
		{
			// A missing session or auth token counts as a cancel and only lowers the overlay.
			if (session != null && session.authToken != null) {
				// The session is saved so that LoopLoginTwitter can resend with it.
				curTwitterSession = session;
				string id = string.Empty + session.id;
				string name = string.Empty + session.userName;

				string fullName = string.Empty;
				string email = string.Empty;
				// Full name and email are sent empty, and the avatar address is built from the
				// user name; for user abc, the abc profile image at the bigger size is requested.
				string avatarUrl = string.Format ("https://twitter.com/{0}/profile_image?size=bigger", session.userName);

				if (Controller != null) {
					epic.common.Static.Instance.ShowLoading (true, 30.0f);

					Debug.Log ("Send request login twitter");
					((LoginSceneController)Controller).OnHandleUIEvent ("Request_LoginTwitterATH10", id, name, fullName, email, avatarUrl);
					// Any earlier resend loop is stopped first, so at most one loop started here
					// is pending at a time.
					if (Instance != null && Instance.coroutineLoopLoginTwitter != null) {
						StopCoroutine (coroutineLoopLoginTwitter);
					}
					if (Instance != null) {
						coroutineLoopLoginTwitter = Instance.StartCoroutine (LoopLoginTwitter (3));
					} else {
						Debug.Log ("View null");
					}

				} else {
					epic.common.Static.Instance.ShowLoading (false, 30.0f);

					Debug.Log ("Controller is null");
				}
				Debug.Log ("Twitter Login success");
				// Cleared after each send, so the loop keeps waiting for a reply to this request.
				isCallLoginTwitter = false;
			} else {
				epic.common.Static.Instance.ShowLoading (false, 30.0f);

				Debug.Log ("Twitter login cancelled");
			}
		}

		/// <summary>
		/// Alternative login callback that first asks Twitter for the email and then continues
		/// through RequestEmailComplete; errors are only logged.
		/// </summary>
		public void LoginCompleteWithEmail (TwitterKit.Unity.TwitterSession session)
		{
			Debug.Log ("LoginCompleteWithEmail()");
			TwitterKit.Unity.Twitter.RequestEmail (session, RequestEmailComplete, error => {
				Debug.Log (error.message);
			});
		}

		/// <summary>
		/// The email is only logged; the current kit session goes through the normal login path.
		/// </summary>
		public void RequestEmailComplete (string email)
		{
			Debug.Log ("email=" + email);
			LoginCompleteWithCompose(TwitterKit.Unity.Twitter.Session);
		}

		/// <summary>
		/// Waits interval seconds, then resends with the saved session only if no reply has
		/// arrived. Because each resend starts a new loop, sends repeat every 3 seconds until
		/// OnRegisterTwitterSuccess sets the flag.
		/// </summary>
		IEnumerator LoopLoginTwitter(float interval = 3)
		{
			Debug.Log ("Start Relogin twitter in LoopLoginTwitter");
			yield return new WaitForSeconds (interval);
			Debug.Log ("End Relogin twitter in LoopLoginTwitter");
			if (!isCallLoginTwitter && curTwitterSession!=null) {
				LoginCompleteWithCompose (curTwitterSession);
			}
		}
		#endregion

		#region RECONNECT

		/// <summary>
		/// The reconnect hooks keep the base behaviour and add the overlay: it is shown while
		/// reconnecting and hidden once that ends.
		/// </summary>
		protected override void OpenReconnecting(params object[] param)
		{
			base.OpenReconnecting(param);
			epic.common.Static.Instance.ShowLoading(true, 30.0f);
		}

		protected override void HideReconnecting(params object[] parameters)
		{
			base.HideReconnecting(parameters);
			epic.common.Static.Instance.ShowLoading(false, 30.0f);
		}

		/// <summary>
		/// Opening the retry popup also raises the overlay and starts the network again.
		/// </summary>
		protected override void OpenRetryPopup(params object[] parameters)
		{
			base.OpenRetryPopup(parameters);
			epic.common.Static.Instance.ShowLoading(true, 30.0f);
			Network.Network.StartNetwork();
		}

		protected override void OnReconnected(params object[] parameters)
		{
			base.OnReconnected(parameters);
		}
		#endregion
	}
}
