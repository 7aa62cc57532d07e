/*
 * A one-to-one chat popup with another user. Create loads the prefab once and then reuses it,
 * passing the peer id and avatar to Show. When the popup has finished showing, it sends a join
 * request and starts a loop that asks for the chat list every 3 seconds. When it is dismissed, it
 * stops the loops and sends a leave request. Each list reply rebuilds every row. Sending adds the
 * row locally, clears the input, scrolls, and then sends the request.
 */
using GameProtocol.TAC;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using epic.common;
using UnityEngine.UI;
using GameProtocol.ACC;
using GameProtocol.MSG;


namespace epic.popup
{
    public class PopupChatWithOtherUser : PopupViewScript
    {
        [SerializeField, Header("Container")]
        private InputField inputField;
        [SerializeField]
        private Button btnSend;
        [SerializeField]
        private ObjectPool objectPool;
        [SerializeField]
        private ScrollRect scrollRect;
        [SerializeField]
        private Image loaderAvatar;
        private Coroutine coroutineScrollBottom;
        private Coroutine coroutineIntervalUpdateMessages;

        private int maxCount;

        private long userId;
        private PopupChatWithOtherUserController controller;


        private static bool inited = false;
        private static bool initing = false;
        /// <summary>
        /// The current user's avatar is loaded in Start. The avatar URL it came from is kept so a
        /// changed avatar gets reloaded.
        /// </summary>
        private Sprite currenUserAvatar;
        private Sprite chatUserAvatar;
        private string strCurrentUseravatar;

        public static void Create(long userId, Sprite avatar)
        {
            Debug.Log("Create: " + userId);
            if (!inited)
            {
                if (initing || inited) return;
                initing = true;
                Static.Instance.ShowLoading(true, 30);
                LoadAssetBundle.LoadPrefab(AssetBundles.TagAssetBundle.Tag_Prefab.TAG_PREFAB_HOME, "PopupChatWithOtherUser", (GameObject go) =>
                       {
                           // Initing is cleared even when the load fails, so a later Create can
                           // try again. The loading indicator is hidden either way.
                           initing = false;
                           Static.Instance.ShowLoading(false, 30);
                           if (go != null)
                           {
                               inited = true;
                               go.transform.SetParent(Static.Instance.tfPopupFeatures);
                               go.transform.localScale = Vector3.one;
                               go.transform.localPosition = Vector3.zero;
                               Static.Instance.popupChatWithOtherUser = go.GetComponent<PopupChatWithOtherUser>();
                               Static.Instance.popupChatWithOtherUser.Show(userId, avatar);
                           }
                       });
            }
            else
            {
                Static.Instance.popupChatWithOtherUser.transform.SetSiblingIndex(Static.Instance.tfPopupFeatures.childCount - 1);
                Static.Instance.popupChatWithOtherUser.Show(userId, avatar);
            }
        }


        protected override Interface.IController CreateController()
        {
            controller = new PopupChatWithOtherUserController(this);
            return controller;
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            objectPool.Init();
            btnSend.onClick.AddListener(BtnSendClicked);
            loaderAvatar.gameObject.SetActive(false); 
            // On the first run the stored URL is null, so any non-null avatar URL triggers a load.
            if (loaderAvatar.sprite == null || strCurrentUseravatar != AppConfig.ClientConfig.UserInfo.AVATAR)
            {
                strCurrentUseravatar = AppConfig.ClientConfig.UserInfo.AVATAR;
     
                StartCoroutine(ImageLoader.HTTPLoadImage(loaderAvatar, AppConfig.ClientConfig.UserInfo.AVATAR, (Sprite sprite) =>
                {

                    loaderAvatar.gameObject.SetActive(false);
                    // Only this stored sprite is used for the player's own rows. loaderAvatar is
                    // just the image the loader writes into.
                    currenUserAvatar = sprite;

                }));
            }

        }


        public override void OnStartShow()
        {
            base.OnStartShow();
            // Moves the content back to its origin and empties it, so a reopened chat does not
            // show the previous peer's rows.
            Reset();
        }
        public override void OnShowed()
        {
            base.OnShowed();


            // The old polling loop is stopped first so only one loop runs per opening.
            if (coroutineIntervalUpdateMessages != null)
                StopCoroutine(coroutineIntervalUpdateMessages);
            coroutineIntervalUpdateMessages = StartCoroutine(IntervalUpdateMessages());


            if (controller != null)
            {
                controller.Request_JoinChatMSG4(userId);
            }
        }

        public override void OnDismissed()
        {
            base.OnDismissed();
            if (coroutineIntervalUpdateMessages != null) StopCoroutine(coroutineIntervalUpdateMessages);
            if (coroutineScrollBottom != null) StopCoroutine(coroutineScrollBottom);

            if (controller != null)
            {
                controller.Request_OutChatMSG4(userId);
            }
        }

        public void Show(long userId, Sprite avatar)
        {
            this.userId = userId;
            this.chatUserAvatar = avatar;
            base.Show(Effect.NORMAL);
        }


        private void Reset()
        {
            objectPool.transform.localPosition = Vector3.zero;
            objectPool.Reset();
        }

        private void BtnSendClicked()
        {
            var msg = inputField.text.Trim();
            if (msg.Length == 0) return;
            // The player's own display name is passed, so AddMessage treats the row as the
            // player's own message.
            AddMessage(msg, AppConfig.ClientConfig.UserInfo.DISPLAY_NAME);

            inputField.text = string.Empty;
            GoToBottom();
            // The reply handler OnMessageSended does nothing. The next poll replaces the local row
            // with the server's list.
            controller.Request_SendChatMSG0(msg, userId);
        }

        private void GoToBottom()
        {
            // Each call starts a new coroutine and overwrites the handle. OnDismissed stops only
            // the latest one.
            coroutineScrollBottom = StartCoroutine(IEScrollToBottom());
        }


        private void AddMessage(string msg, string nickname)
        {
            var go = objectPool.Get();
            // The nickname is compared without regard to case. For example, "Player1" and
            // "player1" match. A matching row gets the current user's avatar and, because !isLeft
            // is passed, is drawn on the right half. Every other row uses the peer avatar on the
            // left half.
            bool isLeft = nickname.ToLower() == AppConfig.ClientConfig.UserInfo.DISPLAY_NAME.ToLower();
            go.GetComponent<model.ItemUserChat>().SetMessage(isLeft ? currenUserAvatar : chatUserAvatar, msg, !isLeft);
        }

        IEnumerator IEScrollToBottom()
        {
            // Waits 0.4 s before reading the content and viewport sizes.
            yield return new WaitForSeconds(0.4f);

            var rt = objectPool.GetComponent<RectTransform>();
            var rtParent = scrollRect.GetComponent<RectTransform>();
            if (rt.sizeDelta.y > rtParent.sizeDelta.y)
            {
                var pos = rt.anchoredPosition;
                // Shifts the content by its overflow. For example, with content 900 high and a
                // viewport 600 high, the y position becomes 300.
                pos.y = rt.sizeDelta.y - rtParent.sizeDelta.y;
                rt.anchoredPosition = pos;
            }
        }

        public void OnUpdateListMessage(MSG3_Response response)
        {
            // An error code or a missing list leaves the current rows unchanged.
            if (response.ErrorCode != 0) return;
            if (response.Chats == null) return;

            objectPool.Reset();
            foreach (var item in response.Chats)
            {
                AddMessage(item.Message, item.Nickname);
            }
            // In ScrollRect, 0 is the bottom. The chat auto-scrolls only when the user is already
            // at or near the bottom, so reading older messages is not interrupted.
            if (scrollRect.verticalNormalizedPosition <= 0.01f)
            {
                GoToBottom();
            }
        }

        public void OnMessageSended(MSG0_Response response)
        {

        }

        IEnumerator IntervalUpdateMessages()
        {
            // The first request is sent right away. The loop ends at the first check after IsShow
            // becomes false.
            while (IsShow)
            {
                Debug.LogError("-->IntervalUpdateMessages");
                controller.Request_ListChatMSG1(userId);
                yield return new WaitForSeconds(3.0f);
            }
        }
    }


}
