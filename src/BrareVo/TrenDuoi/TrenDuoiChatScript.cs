/*
 * Shows a chat panel that polls the server for messages and lets the player post new ones. Rows
 * are copies of the list's first child; they are kept in a pool and reused whenever a new list
 * arrives. While the panel is active, a coroutine asks the controller for the list every 3
 * seconds, and Response_MSG1 rebuilds the rows from each reply. A posted message is sent and also
 * shown at once as a local row, until the next refresh replaces the list.
 */
using System.Collections;
using System.Collections.Generic;
using CoreBase;
using Interface;
using UnityEngine;
using UnityEngine.UI;
using epic.common;
using GameProtocol.MSG;

namespace BrareVo.TrenDuoi
{
    public class TrenDuoiChatScript : ViewScript
    {
        [SerializeField]
        private Transform tfLayoutListChat;

        [SerializeField]
        private ScrollRect scrollRect;

        [SerializeField]
        private InputField ifMsg;

        [SerializeField]
        private Button btnClose;


        /// <summary>
        /// Disabled template row; every pooled row is cloned from it.
        /// </summary>
        private GameObject chatItemTemp;

        private List<GameObject> chatItemPool = new List<GameObject>();

        protected override IController CreateController()
        {
            return new TrenDuoiChatController(this);
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            RegisterUpdateEvent(Response_MSG1);
            RegisterUpdateEvent(Response_MSG0);
            RegisterUpdateEvent(ShowErrorDialog);

            if (btnClose)
                btnClose.onClick.AddListener(BtnCloseClicked);


            // The layout's first child must exist before Start, because it is taken as the
            // template.
            chatItemTemp = tfLayoutListChat.GetChild(0).gameObject;
            chatItemTemp.SetActive(false);

            // Twenty rows are created up front. GetItemChatPool clones more only when all rows in
            // the pool are active.
            for (int i = 0; i < 20; i++)
            {
                GameObject obj = Instantiate(chatItemTemp, tfLayoutListChat);
                obj.SetActive(false);
                obj.name = "i:" + i;
                chatItemPool.Add(obj);
            }

            ifMsg.onEndEdit.AddListener(OnInputMsgEndEdit);
        }

        private void OnEnable()
        {
            // The coroutine restarts each time the panel is enabled. Unity stops it on
            // deactivation, and the loop condition also ends it. The Controller null check covers
            // the case where the panel is enabled before the controller exists.
            StartCoroutine(RefreshMessage());
        }

        private void BtnCloseClicked()
        {
            Show(false);
        }

        private IEnumerator RefreshMessage()
        {
            while (gameObject.activeSelf)
            {
                if (Controller != null)
                    Controller.OnHandleUIEvent("RequestGetListChat_MSG1");

                yield return new WaitForSecondsRealtime(3.0f);
            }
        }

        /// <summary>
        /// Reuses the first inactive row or clones a new one, then moves it to the end so rows
        /// follow the order they are requested in. When the template and pooled rows are the only
        /// children, the last sibling index equals the pool count.
        /// </summary>
        private GameObject GetItemChatPool()
        {
            foreach (GameObject item in chatItemPool)
            {
                if (!item.activeSelf)
                {
                    item.SetActive(true);
                    item.transform.SetSiblingIndex(chatItemPool.Count);
                    return item;
                }
            }

            GameObject obj = Instantiate(chatItemTemp, tfLayoutListChat);
            obj.SetActive(true);
            chatItemPool.Add(obj);
            obj.transform.SetSiblingIndex(chatItemPool.Count);
            return obj;
        }

        public void Show(bool show)
        {
            gameObject.SetActive(show);
        }

        private void ShowErrorDialog(params object[] param)
        {
            string errorMsg = (string)param[0];
            AlertDialog.Create(errorMsg)
                .Show(PopupViewScript.Effect.NORMAL);
        }




        private void OnInputMsgEndEdit(string msg)
        {
            // Whitespace-only input is ignored; otherwise the trimmed text is both sent and shown.
            if (msg.Trim().Length > 0)
            {
                if (Controller != null)
                    Controller.OnHandleUIEvent("RequestChat_MSG0", msg.Trim());

                // The local row appears before the server replies, and the next poll rebuilds the
                // whole list from the server's data.
                GameObject obj = GetItemChatPool();
                obj.SetActive(true);

                obj.GetComponent<Text>().text = string.Format("<b><color='#44f103'>[{0}]:</color></b> {1}", AppConfig.ClientConfig.UserInfo.DISPLAY_NAME, msg.Trim());

                Utils.delayTime(this, 0.3f, () =>
                {
                    scrollRect.verticalNormalizedPosition = 0f;
                });

                ifMsg.text = string.Empty;
            }
        }

        private void Response_MSG1(params object[] param)
        {
                bool needUpdate = false;

                // Measured before the rebuild: the view follows new messages only if the player
                // was already within 5% of the bottom. A player reading older lines is not pulled
                // down.
                if (scrollRect.verticalNormalizedPosition <= 0.05f)
                {
                    needUpdate = true;
                }

                // Hides every row, the template included, so GetItemChatPool hands them out again
                // from the start of the pool.
                foreach (Transform item in tfLayoutListChat)
                {
                    item.gameObject.SetActive(false);
                }


                ChatDetail[] lstChat = (ChatDetail[])(object)param;
                foreach (ChatDetail item in lstChat)
                {
                    GameObject obj = GetItemChatPool();
                    obj.SetActive(true);

                    // The player's own messages, matched by display name, get the same color as
                    // locally posted rows; everyone else's messages get a second color.
                    if (AppConfig.ClientConfig.UserInfo.DISPLAY_NAME.Equals(item.Nickname))
                    {
                        obj.GetComponent<Text>().text = string.Format("<b><color='#44f103'>[{0}]:</color></b> {1}", item.Nickname, item.Message);
                    }
                    else
                    {
                        obj.GetComponent<Text>().text = string.Format("<b><color='#ffc640'>[{0}]:</color></b> {1}", item.Nickname, item.Message);
                    }
                }

                // The scroll reset runs 0.3 s later instead of in the same frame as the rebuild.
                if (needUpdate)
                {
                    Utils.delayTime(this, 0.3f, () =>
                    {
                        scrollRect.verticalNormalizedPosition = 0;
                    });
                }
        }

        private void Response_MSG0(params object[] param)
        {
        }
    }
}
