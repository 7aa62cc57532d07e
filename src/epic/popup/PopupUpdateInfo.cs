/*
 * Runs a profile edit form for gender, marital status, status text, age, two link fields and a
 * share toggle. It must be opened through Show(controller, acc0), which injects the
 * AccountBoxController and fills the form from an ACC0_Response; CreateController returns null, so
 * that call is the only place the controller is set. The update button sends the ACC1 request
 * through that controller, and OnInfoUpdated handles the reply.
 */
using UnityEngine;
using UnityEngine.UI;
using Interface;
using epic.common;
using System;
using Debug = UnityEngine.Debug;
using BrareVo.Home.AccountBox;
using GameProtocol.ACC;
using epic.popup;
using UnityEngine.Events;

namespace epic.popup
{
    public class PopupUpdateInfo : PopupViewScript
    {
        [Header("Container")]
        [SerializeField]
        private Button btnMale;
        [SerializeField]
        private Button btnFemales;
        [SerializeField]
        private Button btnAlone;
        [SerializeField]
        private Button btnMarried;
        [SerializeField]
        private Button btnUpdate;
        [SerializeField]
        private InputField inputStatus;
        [SerializeField]
        private InputField inputAge;
        [SerializeField]
        private InputField inputLinkFacebook;
        [SerializeField]
        private InputField inputLinkTwitter;
        [SerializeField]
        private Toggle toggleShareInfo;
        [SerializeField]
        private Image imageAvatar;
        [SerializeField]
        private Text textFullname;
        [Header("Sprites")]
        [SerializeField]
        private Sprite sprNormal;
        [SerializeField]
        private Sprite sprSelected;

        /// <summary>
        /// Stays null until Show(controller, acc0) runs; clicking update before that would throw
        /// NullReferenceException.
        /// </summary>
        private AccountBoxController controller;
        /// <summary>
        /// These defaults are replaced by the values from ACC0 in Show.
        /// </summary>
        private string gender = "female";
        private string maritalStatus = "alone";

        protected override IController CreateController()
        {
            return null;
        }

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();

            // Each selection button stores its value and then repaints both buttons of its pair.
            btnMale.onClick.AddListener(delegate ()
            {
                Debug.Log("Clicked");
                gender = "male";
                UpdateGenderButtons();
            });

            btnFemales.onClick.AddListener(delegate ()
            {
                gender = "female";
                UpdateGenderButtons();
            });

            btnAlone.onClick.AddListener(delegate ()
            {
                maritalStatus = "alone";
                UpdateMaritalStatusButtons();
            });

            btnMarried.onClick.AddListener(delegate ()
            {
                maritalStatus = "married";
                UpdateMaritalStatusButtons();
            });

            btnUpdate.onClick.AddListener(BtnUpdateClicked);
        }

        void BtnUpdateClicked()
        {
            // The loading indicator shown here is hidden only in OnInfoUpdated, on both the error
            // path and the success path.
            epic.common.Static.Instance.ShowLoading(true);
            string urlFacebook = inputLinkFacebook.text.Trim();
            string urlTwitter = inputLinkTwitter.text.Trim();
            string status = inputStatus.text.Trim();
            // Age goes through Utils.StringToInt; Show writes an empty field for ages of zero or
            // less.
            int age = Utils.StringToInt(inputAge.text.Trim());

            controller.Request_UpdateInfoInPopupACC1(gender, maritalStatus, status, age, urlFacebook, urlTwitter, toggleShareInfo.isOn);
        }

        /// <summary>
        /// Only the exact value "male" highlights the male button. Any other value, including one
        /// from the server other than "female", highlights the female button and is sent back
        /// unchanged unless the user picks again.
        /// </summary>
        void UpdateGenderButtons()
        {
            btnMale.transform.Find("Image").GetComponent<Image>().sprite = gender == "male" ? sprSelected : sprNormal;
            btnMale.transform.Find("Text").GetComponent<Text>().color = gender == "male" ? new Color32(255, 255, 255, 255) : new Color32(30, 30, 30, 255);

            btnFemales.transform.Find("Image").GetComponent<Image>().sprite = gender != "male" ? sprSelected : sprNormal;
            btnFemales.transform.Find("Text").GetComponent<Text>().color = gender != "male" ? new Color32(255, 255, 255, 255) : new Color32(30, 30, 30, 255);
        }

        /// <summary>
        /// Only the exact value "alone" highlights that button; any other value highlights the
        /// married button.
        /// </summary>
        void UpdateMaritalStatusButtons()
        {
            btnAlone.transform.Find("Image").GetComponent<Image>().sprite = maritalStatus == "alone" ? sprSelected : sprNormal;
            btnAlone.transform.Find("Text").GetComponent<Text>().color = maritalStatus == "alone" ? new Color32(255, 255, 255, 255) : new Color32(30, 30, 30, 255);

            btnMarried.transform.Find("Image").GetComponent<Image>().sprite = maritalStatus != "alone" ? sprSelected : sprNormal;
            btnMarried.transform.Find("Text").GetComponent<Text>().color = maritalStatus != "alone" ? new Color32(255, 255, 255, 255) : new Color32(30, 30, 30, 255);
        }

        public void Show(AccountBoxController controller, ACC0_Response acc0)
        {
            this.controller = controller;
            this.gender = acc0.GenderValue;
            this.maritalStatus = acc0.MarriedValue;

            UpdateGenderButtons();
            UpdateMaritalStatusButtons();

            // Example: an age of 0 shows an empty field instead of "0".
            inputAge.text = acc0.Age <= 0 ? string.Empty : string.Format("{0}", acc0.Age);
            inputStatus.text = acc0.Description;
            inputLinkTwitter.text = acc0.UrlTwitter;
            inputLinkFacebook.text = acc0.UrlFacebook;
            // The toggle is on only when PublicProfile equals 1; any other value turns it off.
            toggleShareInfo.isOn = acc0.PublicProfile == 1;
            textFullname.text = acc0.Nickname;
            // The avatar loads asynchronously in a coroutine on this component while the rest of
            // the form is filled.
            StartCoroutine(ImageLoader.HTTPLoadImage(imageAvatar, acc0.Avatar));
            this.Show();
        }

        public override void OnStartShow()
        {
            base.OnStartShow();
        }

        /// <summary>
        /// On an error the popup stays open so the user can correct the input. On success it
        /// closes, shows the server message and asks the controller to fetch the ACC0 info again.
        /// </summary>
        public void OnInfoUpdated(ACC1_Response response)
        {
            epic.common.Static.Instance.ShowLoading(false);
            if (response.ErrorCode != 0)
            {
                AlertDialog.Create(response.ErrorMsg).Show();
                return;
            }
            this.Dismiss();
            AlertDialog.Create(response.ErrorMsg).Show();
            ((IController)controller).OnHandleUIEvent("Request_GetUserInforACC0");
        }
    }
}
