/*
 * Drives a chat panel that slides in and out from the side of the screen. On start it registers
 * handlers for received chat lists, send replies and errors. It also builds a pool of 20 hidden
 * row copies cloned from the first child of the list. It then polls the controller for the chat
 * list every 3 seconds. When the player finishes typing, the trimmed text is sent and shown at
 * once as a local row. Each received list hides every row and rebuilds the list from the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CoreBase;
using UnityEngine.UI;
using DG.Tweening;
using Interface;
using GameProtocol.MSG;
using epic.common;
using AppConfig;

namespace BrareVo.Pokemon
{
    public class PokemonChatViewScript : PopupScript
    {
        [SerializeField]
        private Transform container;
        [SerializeField]
        private Transform tfLayoutListChat;
        [SerializeField]
        private ScrollRect scrollRect;
        [SerializeField]
        private InputField ifMsg;
        [SerializeField]
        private Button btnClose;

        /// <summary>
        /// Row template taken from the list's first child; it stays inactive and is never in the
        /// pool, so it is never reused as a row.
        /// </summary>
        private GameObject chatItemTemp;
        private Tweener containerTweener;
        private bool isShow;
        /// <summary>
        /// Holds only cloned rows; it grows when a list is longer than the pool and never shrinks.
        /// </summary>
        private List<GameObject> chatItemPool = new List<GameObject>();


        protected override IController CreateController()
        {
            return new PokemonChatController(this);
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            

            RegisterUpdateEvent(Response_MSG1);
            RegisterUpdateEvent(Response_MSG0);
            RegisterUpdateEvent(ShowErrorDialog);


            if (btnClose)
            {
                btnClose.onClick.AddListener(BtnCloseClicked);
            }

            chatItemTemp = tfLayoutListChat.GetChild(0).gameObject;
            chatItemTemp.SetActive(false);
            // Pre-creates 20 rows, so lists of up to 20 messages need no new instantiation.
            for (int i = 0; i < 20; i++)
            {
                GameObject item = Instantiate(chatItemTemp, tfLayoutListChat);
                item.SetActive(false);
                item.name = "i:" + i;
                chatItemPool.Add(item);
            }

            ifMsg.onEndEdit.AddListener(OnInputMsgEndEdit);

            // Starts the 3-second poll; the first request goes out straight away.
            StartCoroutine(RefreshMessage());
        }

        private void BtnCloseClicked()
        {
            // isShow starts false, so the first click moves the panel to the shown position
            // (-401).
            isShow = !isShow;
            Show(isShow);
        }

        IEnumerator RefreshMessage()
        {
            // Waits in real time, so Time.timeScale does not slow the polling; Unity also stops
            // the coroutine when the GameObject is deactivated.
            while (gameObject.activeSelf)
            {
                Debug.Log("RequestGetListChat_MSG1");
                if (Controller != null)
                {
                    Controller.OnHandleUIEvent("RequestGetListChat_MSG1", new object[0]);
                }
                yield return new WaitForSecondsRealtime(3.0f);
            }
        }

        /// <summary>
        /// Returns the first inactive pooled row, active and moved to the end; if none is free, it
        /// clones the template and adds the clone to the pool.
        /// </summary>
        GameObject GetItemChatPool()
        {
            foreach(GameObject os in chatItemPool)
            {
                if (os.activeSelf == false)
                {
                    os.SetActive(true);
                    // The list's children are the pool plus the template, so Count is always the
                    // last sibling index: with 20 pooled rows there are 21 children and index 20
                    // is last.
                    os.transform.SetSiblingIndex(chatItemPool.Count);
                    return os;
                }
            }
            GameObject newItem = Instantiate(chatItemTemp, tfLayoutListChat);
            newItem.SetActive(true);
            chatItemPool.Add(newItem);
            newItem.transform.SetSiblingIndex(chatItemPool.Count);

            return newItem;
        }

        public void Show(bool show)
        {
            // Kills any running slide so two tweens never fight over the container's X position.
            if(containerTweener != null)
            {
                containerTweener.Kill();
            }

            // OutBack overshoots slightly before settling at -401 (shown) or -592.8 (hidden), over
            // 0.3 s.
            containerTweener = container.transform.DOLocalMoveX(show? -401.0f : -592.8f, 0.3f).SetEase(Ease.OutBack);
        }

        #region view



        private void ShowErrorDialog(params object[] param)
        {
            // Expects the message text as the first argument; any other type makes the cast throw.
            string msg = (string)param[0];
            AlertDialog.Create(msg).Show();
        }


        #endregion
        #region on action


        private void OnInputMsgEndEdit(string msg)
        {
            // Empty or whitespace-only input is ignored and nothing is sent.
            if(msg.Trim().Length > 0)
            {
                if (Controller != null)
                {
                    Controller.OnHandleUIEvent("RequestChat_MSG0", msg.Trim());
                }
                GameObject newItem = GetItemChatPool();
                newItem.SetActive(true);
                // Shows the message locally in the own-message green before any reply; the next
                // poll replaces it with the server's list.
                newItem.GetComponent<Text>().text = string.Format("<b><color='#44f103'>[{0}]:</color></b> {1}", AppConfig.ClientConfig.UserInfo.DISPLAY_NAME, msg.Trim());
                Utils.delayTime(this, 0.3f, delegate ()
                {
                    // A vertical normalized position of 0 is the bottom of the scroll view.
                    scrollRect.verticalNormalizedPosition = 0.0f;
                });

                ifMsg.text = string.Empty;
            }
            
        }


        #endregion

        //Message received
        private void Response_MSG1(params object[] param)
        {
            bool isAutoScrollToBottom = false;
            // Auto-scrolls only if the view was within 5% of the bottom, so a player reading older
            // messages is not pulled down.
            if(scrollRect.verticalNormalizedPosition <= 0.05f)
            {
                isAutoScrollToBottom = true;
            }

            // Hides every child, template included, so each poll rebuilds the list from scratch in
            // server order.
            foreach(Transform tfItem in tfLayoutListChat)
            {
                tfItem.gameObject.SetActive(false);
            }

            // The cast works only when the array handed in is itself a ChatDetail[]; any other
            // array type throws.
            ChatDetail[] chats = (ChatDetail[])(object[])param;
            foreach (ChatDetail chat in chats)
            {
                GameObject newItem = GetItemChatPool();
                newItem.SetActive(true);
                // Matches the sender by display name: green for the local player's own messages,
                // amber for everyone else.
                if (AppConfig.ClientConfig.UserInfo.DISPLAY_NAME.Equals(chat.Nickname))
                {
                    //nguoi gui
                    newItem.GetComponent<Text>().text = string.Format("<b><color='#44f103'>[{0}]:</color></b> {1}", chat.Nickname, chat.Message);
                }
                else
                {
                    //nguoi nhan
                    newItem.GetComponent<Text>().text = string.Format("<b><color='#ffc640'>[{0}]:</color></b> {1}", chat.Nickname, chat.Message);
                }
            }

            if (isAutoScrollToBottom)
            {
                Utils.delayTime(this, 0.3f, delegate ()
                {
                    scrollRect.verticalNormalizedPosition = 0.0f;
                });
            }

        }

        //Message send
        private void Response_MSG0(params object[] param)
        {
        }


    }

}
