/*
 * Shows a top-players popup for greyhound racing. Opening scales the popup in and, once the tween
 * ends, asks the controller for the list with the game ID. The controller's data arrives in
 * ShowDataRichestMan, registered as the update callback, which spawns one pooled row per entry.
 * Closing scales the popup out and recycles the rows.
 */
namespace View.GamePlay.GreyhoundRacing
{
    using Co;
    using DG.Tweening;
    using GameProtocol.SLT;
    using Interface;
    using UnityEngine;
    using UnityEngine.UI;
    using Controller.GamePlay.Slot;
    using CoreBase;
    using CoUp.View;

    public class GreyhoundRacingRichestManViewScript : ViewScript
    {
        #region DECLARATION

        private ScrollRect scrollRect;

        private Transform tranParentItem;

        private Transform tranPopup;

        private Transform bgHide;

        private UIButton btnClose;

        /// <summary>
        /// Close requests are ignored while this is false. It is false only while rows are being
        /// spawned.
        /// </summary>
        private bool isClose;
        #endregion DECLARATION

        #region INITIALIZATION

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
            this.InitData();
        }

        /// <summary>
        /// Resolves child references by fixed hierarchy paths, so renaming these children in the
        /// prefab breaks lookup here.
        /// </summary>
        private void InitData()
        {
            this.bgHide = this.transform.Find("bgHide");
            this.tranPopup = this.transform.Find("Popup");
            this.btnClose = this.tranPopup.Find("Background/btnClose").GetComponent<UIButton>();
            this.scrollRect = this.tranPopup.Find("Background/Content/ScrollView").GetComponent<ScrollRect>();
            this.tranParentItem = scrollRect.transform.Find("Content");
            this.btnClose.onClick.AddListener(this.CloseRechestMan);
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
            this.RegisterUpdateEvent(this.ShowDataRichestMan);
        }

        protected override IController CreateController()
        {
            return new RichestManController(this);
        }

        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
        }
        #endregion INITIALIZATION

        void ShowDataRichestMan(object[] param)
        {
            isClose = false;
            // The first parameter must be a TopGame array, or the cast throws.
            TopGame[] GetUserTopList = (TopGame[])param[0];
            for (int i = 0, count = GetUserTopList.Length; i < count; i++)
            {
                // Each row comes from pool entry 1 and is parented under the scroll content, one
                // row per array element.
                GameObject obj = ObjectPool.Spawn(ObjectPool.instance.startupPools[1].prefab, tranParentItem, Vector3.zero, Quaternion.identity);
                obj.GetComponent<GreyhoundRacingItemRichestMan>().InitData(GetUserTopList[i].CreateTime, GetUserTopList[i].Nickname, GetUserTopList[i].Blind, GetUserTopList[i].WinCash, GetUserTopList[i].Description);
            }
            // Vector3.up becomes (0,1), which scrolls the list to its top after filling.
            scrollRect.normalizedPosition = Vector3.up;
            isClose = true;
        }

        public void OpenRichestMan(string GameID)
        {
            // Resolves references on demand if they are not set yet.
            if (tranParentItem == null)
            {
                this.InitData();
            }

            // Stops any running scale tween, such as a close in progress, before scaling in.
            tranPopup.DOKill();
            bgHide.gameObject.SetActive(true);
            isClose = true;
            tranPopup.DOScale(Vector3.one, 0.3f).OnComplete(() =>
            {
                this.Controller.OnHandleUIEvent("RequestRichestMan", new object[] { GameID });
            }).SetEase(Ease.OutBack);
        }

        void CloseRechestMan()
        {
            if (!isClose)
                return;
            tranPopup.DOScale(Vector3.zero, 0.3f).OnComplete(() =>
            {
                bgHide.gameObject.SetActive(false);
            }).SetEase(Ease.InBack);
            // Rows are recycled at once, while the scale-out tween is still playing.
            ObjectPool.RecycleAll(ObjectPool.instance.startupPools[1].prefab);
        }
    }
}
