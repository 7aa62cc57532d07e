/*
 * A chat popup that loads its prefab once, then, while shown, asks the server for the message list
 * every 3 seconds and rebuilds it from an object pool. Create loads the prefab through
 * LoadAssetBundle under the static initing and inited flags, parents it under Static's feature
 * popup container and shows it; later calls only show the stored instance. OnShowed starts polling
 * and sends a join request through ChatAdminDialogController, and OnDismissed stops both
 * coroutines and sends a leave request. A sent message is added locally before its request goes
 * out, and the next poll rebuilds the list from the server's copy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Base;
using epic.common;
using GameProtocol.CHAT;
using GameProtocol.MSG;
using Interface;
using UnityEngine;
using UnityEngine.UI;

namespace epic.popup
{
    public class ChatAdminDialog : PopupViewScript
    {
        [Header("Container")] [SerializeField] private InputField inputField;

        [SerializeField] private Button btnSend;
        [SerializeField] private ObjectPool objectPool;
        [SerializeField] private ScrollRect scrollRect;
        Coroutine coroutineScrollBottom;
        Coroutine coroutineIntervalUpdateMessages;
        private int maxCount;

        private ChatAdminDialogController controller;

        static bool inited = false;
        static bool initing = false;

        public static void Create()
        {
            if (!inited)
            {
                // Returns while a load is still in flight, so repeated calls start only one prefab
                // load.
                if (initing || inited)
                    return;
                
                initing = true;
                Static.Instance.ShowLoading(true);

                LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "ChatAdminDialog",
                    (GameObject go) =>
                    {
                        // On a null prefab, inited stays false so a later call tries again, and
                        // the loading indicator is hidden too.
                        initing = false;
                        Static.Instance.ShowLoading(false);
                        if (go != null)
                        {
                            inited = true;
                            go.transform.SetParent(Static.Instance.tfPopupFeatures);
                            go.transform.localScale = Vector3.one;
                            go.transform.localPosition = Vector3.zero;
                            Static.Instance.popupChatAdmin = go.GetComponent<ChatAdminDialog>();
                            Static.Instance.popupChatAdmin.Show(Effect.NORMAL);
                        }
                    });
            }
            else
            {
                Static.Instance.popupChatAdmin.Show(Effect.NORMAL);
            }
        }
        
        protected override IController CreateController()
        {
            controller = new ChatAdminDialogController(this);
            return controller;
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();

            objectPool.Init();
            btnSend.onClick.AddListener(BtnSendClicked);
        }

        public override void OnStartShow()
        {
            base.OnStartShow();
            // The pool is cleared and moved back to the top on every show, so old messages are
            // gone until the first poll answers.
            Reset();
        }

        public override void OnShowed()
        {
            base.OnShowed();
            
            if (coroutineIntervalUpdateMessages != null)
            {
                StopCoroutine(coroutineIntervalUpdateMessages);
            }
            coroutineIntervalUpdateMessages = StartCoroutine(IntervalUpdateMessages());
            
            if (controller != null)
            {
                controller.Request_JoinChatMSG5();
            }
        }

        public override void OnDismissed()
        {
            base.OnDismissed();
            
            if (coroutineIntervalUpdateMessages != null)
            {
                StopCoroutine(coroutineIntervalUpdateMessages);
            }
            if (coroutineScrollBottom != null)
            {
                StopCoroutine(coroutineScrollBottom);
            }
            
            if (controller != null)
            {
                controller.Request_OutChatMSG5();
            }
        }

        private void Reset()
        {
            objectPool.transform.localPosition = Vector3.zero;
            objectPool.Reset();
        }

        private void BtnSendClicked()
        {
            // Trimmed first, so a message of only spaces sends nothing.
            string msg = inputField.text.Trim();
            if (msg.Length == 0)
                return;

            AddMessage(msg,AppConfig.ClientConfig.UserInfo.DISPLAY_NAME);
            inputField.text = String.Empty;

            GoToBottom();
            controller.Request_SendChatMSG0(msg);
        }

        private void GoToBottom()
        {
            coroutineScrollBottom = StartCoroutine(IEScrollToBottom());
        }

        private void AddMessage(string msg,string nickname)
        {
            GameObject go = objectPool.Get();
            
            // Names are compared ignoring case; the current user's messages get one color and
            // everyone else's another.
            bool isMyMessage = nickname.ToLower() == AppConfig.ClientConfig.UserInfo.DISPLAY_NAME.ToLower(); 
            
            go.GetComponent<Text>().text =
                String.Format("<color={0}>{1}</color>: {2}",isMyMessage ? "#FFA400" : "#0FCA00", nickname,msg);
        }

        /// <summary>
        /// The 0.2 s wait lets the layout resize the content before it is measured. If the content
        /// is taller than the viewport, it is shifted so its bottom lines up, e.g. content 800 high
        /// in a 500 viewport gives anchoredPosition.y 300.
        /// </summary>
        IEnumerator IEScrollToBottom()
        {
            yield return new WaitForSeconds(0.2f);
            RectTransform rt = objectPool.GetComponent<RectTransform>();
            RectTransform rtParent = scrollRect.GetComponent<RectTransform>();
            if (rt.sizeDelta.y > rtParent.sizeDelta.y)
            {
                Vector2 v = rt.anchoredPosition;
                v.y = rt.sizeDelta.y - rtParent.sizeDelta.y;
                rt.anchoredPosition = v;
            }
        }

        public void OnUpdateListMessage(MSG1_Response response)
        {
            if (response.ErrorCode != 0)
                return;
            if (response.Chats == null)
                return;
            
            // Each poll rebuilds the whole list from the reply rather than appending.
            objectPool.Reset();
            
            foreach (var message in response.Chats)
            {
                AddMessage(message.Message,message.Nickname);
            }
            
            // Auto-scrolls only when the view is already at the bottom, so a user reading older
            // messages is not pulled down.
            if(scrollRect.verticalNormalizedPosition <= 0.01f)//scroll is at bottom
                GoToBottom();
        }

        public void OnMessageSended(MSG0_Response response)
        {
        }
        
        IEnumerator IntervalUpdateMessages()
        {
            // Ends at the first check after IsShow turns false, and OnDismissed also stops it.
            while (IsShow)
            {
                Debug.LogError("-->IntervalUpdateMessages");
                controller.Request_ListChatMSG1();
                yield return new WaitForSeconds(3);
            }
        }
    }
}
