namespace View.GamePlay.Slot
{
    using Co;
    using CoreBase;
    using CoUp.View;
    using Controller.GamePlay.Slot;
    using DG.Tweening;
    using GameProtocol.SLT;
    using Interface;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Richest-man panel of the slot and dice tables (PanelRichestMan): scales in, asks the
    /// controller for the game's top players and lists them as ranked ItemRichestMan rows. Same
    /// shape as GreyhoundRacingRichestManViewScript, whose rows carry no rank; the rows here come
    /// from the panel's own row prefab, since the two scenes that load it pool other things.
    /// </summary>
    public class RichestManViewScript : ViewScript
    {
        #region DECLARATION

        [SerializeField]
        private GameObject itemRichestMan;

        private ScrollRect scrollRect;

        private Transform tranParentItem;

        private Transform tranPopup;

        private Transform bgHide;

        private UIButton btnClose;

        private bool isClose;
        #endregion DECLARATION

        #region INITIALIZATION

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
            this.InitData();
            this.RegisterUpdateEvent(this.ShowDataRichestMan);
        }

        private void InitData()
        {
            this.bgHide = this.transform.Find("bgHide");
            this.tranPopup = this.transform.Find("Popup");
            this.btnClose = this.tranPopup.Find("Background/btnClose").GetComponent<UIButton>();
            this.scrollRect = this.tranPopup.Find("Background/Content/ScrollView").GetComponent<ScrollRect>();
            this.tranParentItem = scrollRect.transform.Find("Content");
            this.btnClose.onClick.AddListener(this.CloseRichestMan);
        }

        protected override IController CreateController()
        {
            return new RichestManController(this);
        }
        #endregion INITIALIZATION

        /// <summary>
        /// param[0] is the TopGame array, best first; rows from an earlier opening are recycled
        /// first, so each opening lists the answer once.
        /// </summary>
        void ShowDataRichestMan(object[] param)
        {
            isClose = false;
            ObjectPool.RecycleAll(itemRichestMan);
            TopGame[] tops = (TopGame[])param[0];
            for (int i = 0; i < tops.Length; i++)
            {
                GameObject obj = ObjectPool.Spawn(itemRichestMan, tranParentItem, Vector3.zero, Quaternion.identity);
                obj.transform.SetSiblingIndex(i);
                obj.GetComponent<ItemRichestMan>().InitData(tops[i].Nickname, tops[i].Blind, tops[i].WinCash, i);
            }
            scrollRect.normalizedPosition = Vector2.up;
            isClose = true;
        }

        /// <summary>
        /// gameId names the game whose list is asked for (TAI_XIU, SLOT3, ...); the request goes
        /// once the panel has scaled in.
        /// </summary>
        public void OpenRichestMan(string gameId)
        {
            if (tranParentItem == null)
            {
                this.InitData();
            }
            tranPopup.DOKill();
            bgHide.gameObject.SetActive(true);
            isClose = true;
            tranPopup.DOScale(Vector3.one, 0.3f).OnComplete(() =>
            {
                this.Controller.OnHandleUIEvent("RequestRichestMan", gameId);
            }).SetEase(Ease.OutBack);
        }

        /// <summary>
        /// Ignored while rows are being laid out.
        /// </summary>
        void CloseRichestMan()
        {
            if (!isClose)
                return;
            tranPopup.DOScale(Vector3.zero, 0.3f).OnComplete(() =>
            {
                bgHide.gameObject.SetActive(false);
                ObjectPool.RecycleAll(itemRichestMan);
            }).SetEase(Ease.InBack);
        }
    }
}
