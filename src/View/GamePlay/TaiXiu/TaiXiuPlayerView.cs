/*
 * Shows one seat at the table. Awake finds its avatar, name, money and chat objects by child path,
 * FillBasicInfo fills them and starts the avatar download, and HidePlayer empties them again. A
 * userId of -1 marks an empty seat, and the avatar click handler acts only for seats holding a
 * player. Chat text appears in a bubble for three seconds, and the timer restarts when a new
 * message arrives.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Utilites;

namespace View.GamePlay.TaiXiu
{
    public class TaiXiuPlayerView : MonoBehaviour
	{
        /// <summary>
        /// -1 means no player sits here. FillBasicInfo sets a real ID and HidePlayer restores -1.
        /// </summary>
        long userId = -1;
        Button btnAvatar;

        Transform tranMask;
        Transform tranInfo;
        Image imgAvatar;
        Text txtUserName;
        Text txtMoney;

        string UserName;

        public Vector3 basePosition;

        GameObject objChat;
        Text txtChat;
        Coroutine coroutineChat;

        public Transform pointEffect;

        private void Awake()
        {
            Init();            
        }

        private void Start()
        {
            // Read in Start, after Awake has found txtMoney, to keep the money text's starting
            // local position.
            basePosition = txtMoney.transform.localPosition;
        }
        void Init()
        {
            tranMask = this.transform.Find("BgAvatar/Mask");
            tranInfo = this.transform.Find("Info");

            imgAvatar = tranMask.Find("Avatar").GetComponent<Image>();
            txtUserName = tranInfo.Find("bgInfo/txtUserName").GetComponent<Text>();
            txtMoney = tranInfo.Find("bgInfo/txtMoney").GetComponent<Text>();
            objChat = this.transform.Find("Chat").gameObject;
            txtChat = this.transform.Find("Chat/Text").GetComponent<Text>();

            btnAvatar = this.transform.Find("BgAvatar").GetComponent<Button>();


        }
        public void FillBasicInfo(long userId, string username, long money, string avatar)
        {
            this.userId = userId;
            this.UserName = username;

            imgAvatar.gameObject.SetActive(true);
            tranInfo.gameObject.SetActive(true);
            txtUserName.text = username;
            txtMoney.text = MoneyHelper.FormatNumberAbsolute(money); 
            // The avatar loads over HTTP in a coroutine on this object, so it can finish after
            // this method returns.
            StartCoroutine(ImageLoader.HTTPLoadImage( imgAvatar, avatar, null));

        }
        public void UpdateMoney(long money)
        {
            txtMoney.text = MoneyHelper.FormatNumberAbsolute( money);

        }

        public void SetAvatarClickListener(Action<long, string> action)
        {
            // Clearing first keeps repeated calls from stacking several handlers on the same
            // button.
            btnAvatar.onClick.RemoveAllListeners();
            btnAvatar.onClick.AddListener(()=>
            {
                // Clicks on an empty seat, where userId is -1, do nothing.
                if(userId >= 0)
                    epic.common.Static.Instance.popupEffects.Show(userId, imgAvatar.sprite, action);
            });
        }

        public void HidePlayer()
        {
            imgAvatar.sprite = null;
            tranInfo.gameObject.SetActive(false);
            imgAvatar.gameObject.SetActive(false);
            UserName = string.Empty;
            // An empty name and the -1 ID put the seat back in the empty state that the manager's
            // name and ID lookups rely on.
            txtUserName.text = txtMoney.text = string.Empty;
            userId = -1;
        }
        public string USERNAME
        {
            get
            {
                return UserName;
            }
        }

        public long UID
        {
            get
            {
                return userId;
            }
        }

        public Transform GetTranParent()
        {
            return txtMoney.transform;
        }

        public void PlayerChat(string txt)
        {
            try
            {
                txtChat.text = txt;

                if (coroutineChat != null)
                {
                    // Stopping the previous timer keeps an older message's coroutine from hiding
                    // the bubble early while the new text is showing.
                    StopCoroutine(coroutineChat);
                }
                coroutineChat = StartCoroutine(IeChat());
            }
            catch
            {
            }
        }

        IEnumerator IeChat()
        {
            objChat.SetActive(true);
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(3f));
            objChat.SetActive(false);
        }
    }
}
