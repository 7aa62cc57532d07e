/*
 * Runs a popup that asks the player for a display name. Submit trims the input and passes it to
 * the account box view as a nickname-only change, and Cancel closes the popup and logs the player
 * out. The popup listens for the close-feature topic from Awake until it is destroyed. Start wires
 * the two buttons and loads the account box in the background when it is missing, because
 * submitting needs that view.
 */
using UnityEngine;
using UnityEngine.UI;
using epic.common;
using AssetBundles;
using Base.Utils;
using CoreBase;
using Interface;
using DG.Tweening;
using CoUp.View;
using BrareVo.Home.View;

namespace BrareVo.Home.AccountBox
{
    public class ChangeNickNameScript : PopupScript
    {
        [SerializeField]
        Button bgHide;
        [SerializeField]
        Transform container;
        [SerializeField]
        InputField inputNickname;
        [SerializeField]
        UIButton btnCancel;
        [SerializeField]
        UIButton btnSubmit;

        /// <summary>
        /// Returns null, so this popup runs without a controller.
        /// </summary>
        protected override IController CreateController()
        {
            return null;
        }

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
            // Paired with the unsubscribe in DestroyGameScript, so the event manager stops calling
            // this popup once it is destroyed.
            EventManager.Instance.SubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, BtnCloseClicked);
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            if (btnCancel != null)
            {
                btnCancel.onClick.AddListener(BtnCancelClicked);
            }
            if (btnSubmit)
            {
                btnSubmit.onClick.AddListener(BtnSubmitClicked);
            }
            // BtnSubmitClicked sends nothing unless AccountBoxViewScript.Instance exists, so the
            // account box is loaded here ahead of the first submit.
            if (AccountBoxViewScript.Instance == null)
            {
                AccountBoxInitializer.Instance.LoadInBackground();
            }
        }

        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
            EventManager.Instance.UnSubscribeTopic(EventManager.CLOSE_FEATURE_POPUP, BtnCloseClicked);
        }


        void BtnCloseClicked()
        {
            ShowPopup(false);
        }

        /// <summary>
        /// Declining to choose a name ends the session as well as hiding the popup.
        /// </summary>
        void BtnCancelClicked()
        {
            ShowPopup(false);
            if (HomeScript.Instance)
            {
                HomeScript.Instance.ClearInforAndLogout();
            }
        }

        void BtnSubmitClicked()
        {
            // Trimming first means an input of only spaces counts as empty and gets the alert.
            string nickName = inputNickname.text.Trim();

            if (string.IsNullOrEmpty(nickName))
            {
                AlertDialog.Create("Tên hiển thị không được bỏ trống.").Show();
            }
            else if (AccountBoxViewScript.Instance)
            {
                // Only the nickname is filled in; every other field is empty and the numeric
                // argument is 0.
                AccountBoxViewScript.Instance.RequestChangeInfor(nickName, string.Empty, string.Empty, string.Empty, string.Empty, 0);
            }
        }

        public void ShowPopup(bool isShow)
        {
            if (isShow)
            {
                gameObject.SetActive(true);
                // Opening starts at 1.5 scale and alpha 0, then fades in and shrinks to normal
                // size over 0.2 s; bgHide turns on only after the scale tween finishes.
                container.transform.localScale = new Vector3(1.5f, 1.5f, 0f);
                container.GetComponent<CanvasGroup>().alpha = 0;
                container.GetComponent<CanvasGroup>().DOFade(1, 0.2f);
                container.transform.DOScale(Vector3.one, 0.2f).OnComplete(() =>
                {
                    bgHide.gameObject.SetActive(true);
                });
            }
            else
            {
                container.GetComponent<CanvasGroup>().DOFade(0f, 0.2f);
                // Closing fades out while growing back to 1.5 scale, then deactivates the object
                // and clears the input once the tween completes.
                container.transform.DOScale(new Vector3(1.5f, 1.5f, 1f), 0.2f).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                    inputNickname.text = string.Empty;
                });
            }
        }

    }
}
