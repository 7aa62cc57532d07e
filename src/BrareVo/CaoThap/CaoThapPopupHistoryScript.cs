/*
 * Fills a popup list with the player's past high-low rounds. Show(true) asks the controller for
 * HOL3, and the reply reaches Response_HOL3. That method hides every pooled row, then reuses or
 * clones one row per round. The template row is the first child of listContent and is hidden in
 * Start, so it never shows as a row itself.
 */
namespace BrareVo.CaoThap
{
    using System.Collections.Generic;
    using DG.Tweening;
    using GameProtocol.HOL;
    using Interface;
    using UnityEngine;
    using UnityEngine.UI;
    using Utilites;

    /// <summary>
    /// History popup of the high-low game (HOL3); rows are pooled copies of the first child of
    /// listContent, their texts filled in order: session, time, blind, win.
    /// </summary>
    public class CaoThapPopupHistoryScript : MiniPoker.PopupScript
    {
        [SerializeField]
        private Transform listContent = null;

        private GameObject itemTemp = null;
        private List<GameObject> itemPools = new List<GameObject>();

        protected override IController CreateController()
        {
            return new CaoThapPopupHistoryController(this);
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            this.itemTemp = this.listContent.GetChild(0).gameObject;
            this.itemTemp.SetActive(false);
            RegisterUpdateEvent(Response_HOL3);
        }

        public override void Show(bool show)
        {
            base.Show(show);
            // No request is sent when there is no controller.
            if (show && this.Controller != null)
            {
                this.Controller.OnHandleUIEvent("RequestList_HOL3");
            }
        }

        /// <summary>
        /// Takes the first inactive pooled row, else clones the template under listContent and adds
        /// it to the pool; either way the returned row is active.
        /// </summary>
        GameObject GetGameObjectItem()
        {
            foreach (GameObject item in this.itemPools)
            {
                if (!item.activeSelf)
                {
                    item.SetActive(true);
                    return item;
                }
            }
            GameObject temp = Instantiate(this.itemTemp, this.listContent) as GameObject;
            this.itemPools.Add(temp);
            temp.SetActive(true);
            return temp;
        }

        void Response_HOL3(params object[] param)
        {
            HighLowHistory[] histories = (HighLowHistory[])param;
            // All rows are hidden first, so rows from an earlier reply don't remain, and an empty
            // reply leaves the list empty.
            foreach (GameObject item in this.itemPools)
            {
                item.SetActive(false);
            }
            foreach (HighLowHistory history in histories)
            {
                Text[] texts = this.GetGameObjectItem().GetComponentsInChildren<Text>();
                string[] values = { history.GameSession.ToString(), history.CreateTime, MoneyHelper.FormatNumberAbsolute(history.Blind), MoneyHelper.FormatNumberAbsolute(history.WinCash) };
                // Texts beyond the four values keep their old content, and values without a
                // matching text are dropped.
                for (int i = 0; i < texts.Length && i < values.Length; i++)
                {
                    texts[i].text = values[i];
                }
            }
        }
    }
}
