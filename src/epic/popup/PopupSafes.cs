/*
 * Runs a two-tab popup for moving cash between the user's current balance and a safe balance. The
 * transfer tab submits a deposit request, and its fill-all button uses the current cash. The
 * withdraw tab submits a withdraw request with a numeric OTP, and its fill-all button uses the
 * safe cash. Create loads the prefab once through an asset-bundle callback, parents it under the
 * shared popup container and stores it on Static.Instance; later calls only bring it to the front
 * and show it again. Button handlers check the input and call PopupSafesController, whose replies
 * update the shared UserInfo and call back UpdateInfo, ShowAlertDialog or
 * OnShowMessageAndUpdatePhone.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using epic.common;
using Interface;
using UnityEngine.Events;
using LitJson;
using System.IO;
using GameProtocol.ACC;
using Action = System.Action;
using AssetBundles;
using epic.popup;
using BrareVo.Home.View;
using Broadcast;

namespace epic.popup
{
    public class PopupSafes : PopupViewScript
    {
        /// <summary>
        /// Tab names are compared with the GameObject names of the children of tfTabs, so a tab
        /// button must carry exactly one of these names to be selected by OnChangeTab.
        /// </summary>
        public static readonly string TAB_NAME_TRANSFER = "transfer";
        public static readonly string TAB_NAME_WITHDRAW = "withdraw";

        [Serializable]
        public class TransferView
        {
            /// <summary>
            /// Each child of tfGrid is a button whose GameObject name is parsed as an amount and
            /// added to ifCash when clicked.
            /// </summary>
            public Transform tfGrid;
            public InputField ifCash;
            public Button btnSend;
            public Button btnTransferAll;
        }

        [Serializable]
        public class WithdrawView
        {
            /// <summary>
            /// Works like TransferView.tfGrid: child names are amounts added to ifCash.
            /// </summary>
            public Transform tfGrid;
            public InputField ifCash;
            public InputField ifOtp;
            public Button btnGetOTP;
            public Button btnSend;
            public Button btnWithdrawAll;
        }

        [Header("Container")]
        [SerializeField]
        private Transform tfTabs;
        [SerializeField]
        private Transform tfTabContents;
        [SerializeField]
        private Text textCurrentCash;
        [SerializeField]
        private Text textSafesCash;
        [SerializeField]
        private Text textFullName;
        [SerializeField]
        private Text textId;
        [SerializeField]
        private Text textTrust;
        [SerializeField]
        private Image imageFlag;
        [SerializeField]
        private Image imageAvatar;

        [SerializeField]
        private TransferView transferView;
        [SerializeField]
        private WithdrawView withdrawView;

        [Header("Sprite")]
        [SerializeField]
        private Sprite sprTabSelected;
        [SerializeField]
        private Sprite sprTabNormal;

        private PopupSafesController controller;

        /// <summary>
        /// Holds the name of the selected tab. It is not reset when the popup reopens, so
        /// OnStartShow reapplies whichever tab was chosen last.
        /// </summary>
        string tab = TAB_NAME_TRANSFER;

        /// <summary>
        /// Static, so the guards are shared by every instance and stop a second prefab load while
        /// the first is pending or done.
        /// </summary>
        private static bool inited = false;
        private static bool initing = false;
        public static void Create()
        {
            if (!inited)
            {
                // A second Create call while the load is still pending returns here, without
                // queuing another load or showing anything.
                if (initing || inited)
                {
                    return;
                }

                initing = true;
                epic.common.Static.Instance.ShowLoading(true);
                LoadAssetBundle.LoadPrefab(
                  TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME,
                  "PopupSafes",
                  delegate (GameObject go)
                  {
                      // Cleared before the null check so a failed load (go == null) allows a later
                      // retry. The loading indicator is hidden on that path too.
                      initing = false;
                      epic.common.Static.Instance.ShowLoading(false);
                      if (go != null)
                      {
                          inited = true;
                          go.transform.SetParent(epic.common.Static.Instance.tfPopupFeatures);
                          // SetParent keeps the world transform by default, so scale and position
                          // are reset to sit at the container origin at unit scale.
                          go.transform.localScale = Vector3.one;
                          go.transform.localPosition = Vector3.zero;

                          epic.common.Static.Instance.popupSafes = go.GetComponent<PopupSafes>();
                          epic.common.Static.Instance.popupSafes.Show();
                      }
                  }
                );
            }
            else
            {
                // Already loaded: moving it to the last sibling index draws it above the other
                // popups under tfPopupFeatures before it is shown again.
                epic.common.Static.Instance.popupSafes.transform.SetSiblingIndex(epic.common.Static.Instance.tfPopupFeatures.childCount - 1);
                epic.common.Static.Instance.popupSafes.Show();
            }
        }

        /// <summary>
        /// Keeps a typed reference so the button handlers can call the request methods; the base
        /// class receives the same object as IController.
        /// </summary>
        protected override IController CreateController()
        {
            this.controller = new PopupSafesController(this);
            return controller;
        }

        public override void OnShowed()
        {
            base.OnShowed();
            // An empty message refreshes the header without raising an alert.
            UpdateInfo(string.Empty);
        }

        public override void OnStartShow()
        {
            base.OnStartShow();
            // Tab buttons are reactivated first so that OnChangeTab restyles every one of them.
            Reset();
            OnChangeTab();
        }


        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
            for (int i = 0; i < tfTabs.childCount; i++)
            {
                // tf is declared inside the loop, so each listener captures its own button and
                // sets tab to that button's name.
                Transform tf = tfTabs.GetChild(i);
                tf.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    tab = tf.name;
                    OnChangeTab();
                });
            }

            transferView.btnSend.onClick.AddListener(BtnSendTransferClicked);
            transferView.btnTransferAll.onClick.AddListener(BtnTransferAllClicked);
            // Example: if the field parses to 999000000 and the clicked child is named 5000000,
            // the sum 1004000000 is clamped to 999999999 before it is reformatted.
            foreach (Transform tf in transferView.tfGrid)
            {
                tf.GetComponent<Button>().onClick.AddListener(
                    delegate ()
                    {
                        long cash = Utils.StringToLong(transferView.ifCash.text);
                        cash = cash + Utils.StringToLong(tf.name);
                        if (cash > 999999999)
                        {
                            cash = 999999999;
                        }
                        transferView.ifCash.text = Utils.formatNumber(cash);
                    }
                );
            }

            withdrawView.btnWithdrawAll.onClick.AddListener(BtnWithdrawAllClicked);
            withdrawView.btnGetOTP.onClick.AddListener(BtnGetOTPClicked);
            withdrawView.btnSend.onClick.AddListener(BtnSendWithdrawClicked);
            foreach (Transform tf in withdrawView.tfGrid)
            {
                tf.GetComponent<Button>().onClick.AddListener(
                    delegate ()
                    {
                        long cash = Utils.StringToLong(withdrawView.ifCash.text);
                        cash = cash + Utils.StringToLong(tf.name);
                        if (cash > 999999999)
                        {
                            cash = 999999999;
                        }
                        withdrawView.ifCash.text = Utils.formatNumber(cash);
                    }
                );
            }
        }


        /// <summary>
        /// For each index, the selected tab gets the selected sprite and a white label, and the
        /// others get the normal sprite and a dark label. Only the matching content child stays
        /// active, so tfTabContents needs at least as many children as tfTabs.
        /// </summary>
        private void OnChangeTab()
        {
            for (int i = 0; i < tfTabs.childCount; i++)
            {
                Transform tf = tfTabs.GetChild(i);
                tf.GetComponent<Image>().sprite = tf.name == tab ? sprTabSelected : sprTabNormal;
                tf.Find("Text").GetComponent<Text>().color = tf.name == tab ? new Color32(255, 255, 255, 255) : new Color32(34, 30, 34, 255);
                tfTabContents.GetChild(i).gameObject.SetActive(tf.name == tab);
            }
        }

        /// <summary>
        /// Only reactivates the tab buttons; the input fields keep their text.
        /// </summary>
        private void Reset()
        {
            for (int i = 0; i < tfTabs.childCount; i++)
            {
                Transform tf = tfTabs.GetChild(i);
                tf.gameObject.SetActive(true);
            }
        }

        #region BUTTONS
        private void BtnSendTransferClicked()
        {
            // Text is trimmed and parsed. Any value that parses to zero or less raises an alert,
            // and no request is sent.
            long cash = Utils.StringToLong(transferView.ifCash.text.Trim());
            if (cash <= 0)
            {
                ShowAlertDialog("Số epic không hợp lệ");
                return;
            }
            controller.Request_SubmitDepositACC3(cash);
            // The field is cleared as soon as the request is sent, before any reply arrives.
            transferView.ifCash.text = string.Empty;
        }

        private void BtnTransferAllClicked()
        {
            // Fills the field with the whole current cash, formatted the same way the grid buttons
            // format amounts.
            transferView.ifCash.text = Utils.formatNumber(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
        }
        private void BtnWithdrawAllClicked()
        {
            withdrawView.ifCash.text = Utils.formatNumber(AppConfig.ClientConfig.UserInfo.CASH_SAFE);
        }

        private void BtnGetOTPClicked()
        {
            // The request is only sent if the user confirms this fee prompt. It carries an empty
            // phone number; a reply with code 2 leads to the phone-update prompt.
            ConfirmDialog confirmDialog = ConfirmDialog.Create("Bạn có muốn lấy OTP? Phí dịch vụ 1000 Epic/ lần.");
            confirmDialog.SetOnButtonConfirmListener(
                delegate ()
                {
                    controller.Request_GetOtpACC6(string.Empty);
                }
            );
            confirmDialog.Show();
        }

        private void BtnSendWithdrawClicked()
        {
            // Checks run in order: the amount must be positive, the OTP must not be empty, and
            // then the OTP must parse as an int. Each failure shows its own alert.
            long cash = Utils.StringToLong(withdrawView.ifCash.text.Trim());
            string otp = withdrawView.ifOtp.text.Trim();
            if (cash <= 0)
            {
                AlertDialog.Create("Số epic không hợp lệ").Show();
                return;
            }
            if (string.IsNullOrEmpty(otp))
            {
                AlertDialog.Create("Mã OTP không hợp lệ").Show();
                return;
            }
            int otpValue;
            // Example: "123456" parses and is sent. "12a4", or digits beyond the int range, fail
            // and show the OTP alert. On success only the cash field is cleared, and the OTP text
            // stays.
            if (int.TryParse(otp, out otpValue))
            {
                controller.Request_SubmitWithdrawACC4(cash, otpValue);
                withdrawView.ifCash.text = string.Empty;
            }
            else
            {
                AlertDialog.Create("Mã OTP không hợp lệ").Show();
            }
        }
        #endregion

        #region Delegate
        /// <summary>
        /// Used by the controller to show server error messages.
        /// </summary>
        public void ShowAlertDialog(string msg)
        {
            var alertDialog = AlertDialog.Create(msg);
            alertDialog.Show();
        }

        /// <summary>
        /// Reads every value from shared globals, so the controller writes CASH_GOLD and CASH_SAFE
        /// before it calls this. The message is shown only when it is non-empty; success replies
        /// pass their ErrorMsg here.
        /// </summary>
        public void UpdateInfo(string msg)
        {
            imageAvatar.sprite = HomeScript.Instance.SPRITE_USER_AVATAR;

            textFullName.text = AppConfig.ClientConfig.UserInfo.DISPLAY_NAME;
            textId.text = string.Format("{0} {1}", AppConfig.ClientConfig.Language.GetText("ID:"), AppConfig.ClientConfig.UserInfo.USER_ID);


            textCurrentCash.text = Utils.formatNumber(AppConfig.ClientConfig.UserInfo.CASH_GOLD);
            textSafesCash.text = Utils.formatNumber(AppConfig.ClientConfig.UserInfo.CASH_SAFE);

            if (!string.IsNullOrEmpty(msg))
            {
                ShowAlertDialog(msg);
            }
        }

        /// <summary>
        /// Called for reply code 2. Confirming dismisses the dialog, and the dismissed listener
        /// then closes this popup only when the dialog's status is CONFIRM; any other dismissal
        /// leaves the safes popup open.
        /// </summary>
        public void OnShowMessageAndUpdatePhone(string msg)
        {
            ConfirmDialog confirmDialog = ConfirmDialog.Create(msg);
            confirmDialog.SetOnDismissedListener(
                delegate (ConfirmDialog _confirmDialog)
                {
                    if (confirmDialog.GetStatus() == ConfirmDialog.Status.CONFIRM)
                    {
                        this.Dismiss();
                    }
                }
            );
            confirmDialog.SetOnButtonConfirmListener(
                delegate ()
                {
                    confirmDialog.Dismiss();
                }
            );
            confirmDialog.Show();
        }
        #endregion
    }
}
