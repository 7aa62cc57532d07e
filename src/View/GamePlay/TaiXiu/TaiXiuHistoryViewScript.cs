/*
 * Drives the Tai Xiu history popup. Awake finds child objects by path, wires the close and detail
 * buttons, builds the slot-to-label table and registers ShowHistory and ShowDetail as update
 * handlers. OpenHistory scales the popup in and, once the tween ends, asks the controller for
 * history. The reply lands in ShowHistory, which fills the scroll list with pooled rows. The
 * detail button requests the user's own bets and shows the detail panel, whose data arrives in
 * ShowDetail. Closing returns the pooled rows and scales the popup to zero before deactivating it.
 */
using Co;
using Controller.GamePlay.TaiXiu;
using CoUp.View;
using CoreBase;
using DG.Tweening;
using GameProtocol.BSF;
using Interface;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Utilites;
using View.GamePlay.Domino;

namespace View.GamePlay.TaiXiu
{
    public class TaiXiuHistoryViewScript : PopupScript
    {
        Transform tranPopup;
        Transform tranParentItem;
        Transform tranDetail;

        ScrollRect scrollRect;
        UIButton btnClose, btnDetail;
        /// <summary>
        /// Maps a SlotName value, cast to byte, to the label shown for that bet slot. The same
        /// table is passed to the history rows and the detail panel, so both label slots the same
        /// way.
        /// </summary>
        Dictionary<byte, string> mapSlotID;

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();

            InitData();

            mapSlotID = new Dictionary<byte, string>()
        {
            { (byte)SlotName.Total4, "Đơn 1" },
            { (byte)SlotName.Total5, "Đơn 2" },
            { (byte)SlotName.Total6, "Đơn 3" },
            { (byte)SlotName.Total7 , "Đơn 4" },
            { (byte)SlotName.Total8 , "Đơn 5" },
            { (byte)SlotName.Total9 , "Đơn 6" },
            { (byte)SlotName.Total10 , "Tổng 4" },
            { (byte)SlotName.Total11 , "Tổng 5" },
            { (byte)SlotName.Total12 , "Tổng 6" },
            { (byte)SlotName.Total13 , "Tổng 7" },
            { (byte)SlotName.Total14 , "Tổng 8" },
            { (byte)SlotName.Total15 , "Tổng 9" },
            { (byte)SlotName.Total16 , "Tổng 10" },
            { (byte)SlotName.Total17 , "Tổng 11" },
            { (byte)SlotName.Total18 , "Tổng 12" },
            { (byte)SlotName.Total19 , "Tổng 13" },
            { (byte)SlotName.Total20 , "Tổng 14" },
            { (byte)SlotName.Total21 , "Tổng 15" },
            { (byte)SlotName.Total22 , "Tổng 16" },
            { (byte)SlotName.Total23 , "Tổng 17" },
            { (byte)SlotName.eSlotType_TaiXiu , "Xỉu" },
            { (byte)SlotName.Tam1 , "Tam 1:24" },
            { (byte)SlotName.Tai , "Tài" },
            { (byte)SlotName.TamDong1 , "Tam 1 - 1:150" },
            { (byte)SlotName.TamDong2 , "Tam 2 - 1:150" },
            { (byte)SlotName.TamDong3 , "Tam 3 - 1:150" },
            { (byte)SlotName.TamDong4 , "Tam 4 - 1:150" },
            { (byte)SlotName.TamDong5 , "Tam 5 - 1:150" },
            { (byte)SlotName.TamDong6 , "Tam 6 - 1:150" },
            { (byte)SlotName.DoiTat1 , "Bộ Đôi 1 - 1:2" },
            { (byte)SlotName.DoiTat2 , "Bộ Đôi 2 - 1:2" },
            { (byte)SlotName.DoiTat3 , "Bộ Đôi 3 - 1:2" },
            { (byte)SlotName.DoiTat4 , "Bộ Đôi 4 - 1:2" },
            { (byte)SlotName.DoiTat5 , "Bộ Đôi 5 - 1:2" },
            { (byte)SlotName.DoiTat6 , "Bộ Đôi 6 - 1:2" },
            { (byte)SlotName.BaThuong1 , "Bộ Ba 1 - 1:3" },
            { (byte)SlotName.BaThuong2 , "Bộ Ba 2 - 1:3" },
            { (byte)SlotName.BaThuong3 , "Bộ Ba 3 - 1:3" },
            { (byte)SlotName.BaThuong4 , "Bộ Ba 4 - 1:3" },
            { (byte)SlotName.BaThuong5 , "Bộ Ba 5 - 1:3" },
            { (byte)SlotName.BaThuong6 , "Bộ Ba 6 - 1:3" }
        };


            // Each handler reads its data from param[0]. ShowHistory expects a BSFHistory[] and
            // ShowDetail a BSFHistoryByUser[], and any other type makes the cast throw.
            RegisterUpdateEvent(new DlgUpdateView(ShowHistory));
            RegisterUpdateEvent(new DlgUpdateView(ShowDetail));

        }
        /// <summary>
        /// Lookups use fixed child paths under Popup, so renaming one of these objects in the
        /// prefab leaves its field null and fails at first use.
        /// </summary>
        private void InitData()
        {
            tranPopup = this.transform.Find("Popup");
            scrollRect = tranPopup.Find("background/ScrollView").GetComponent<ScrollRect>();
            tranParentItem = tranPopup.Find("background/ScrollView/Viewport/Content");
            btnClose = tranPopup.Find("background/btnClose").GetComponent<UIButton>();
            btnDetail = tranPopup.Find("background/btnDetail").GetComponent<UIButton>();
            tranDetail = tranPopup.Find("PopupDetail");
            btnClose.onClick.AddListener(BtnCloseClick);
            btnDetail.onClick.AddListener(ClickDetail);
        }
        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
        }
        protected override IController CreateController()
        {
            return new TaiXiuHistoryController(this);
        }

        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
        }

        #region Click Buttons
        void BtnCloseClick()
        {
            // Returns every row spawned from pool entry 2, the same prefab ShowHistory spawns. The
            // next opening then starts from an empty list instead of adding rows after the old
            // ones.
            ObjectPool.RecycleAll(ObjectPool.instance.startupPools[2].prefab);
            tranPopup.DOScale(Vector3.zero, 0.3f).OnComplete(() =>
            {
                this.gameObject.SetActive(false);
            });
        }
        #endregion
        public void OpenHistory()
        {
            // A null btnClose means the references have not been resolved yet, so the lookups run
            // here before the popup is used.
            if (btnClose == null)
            {
                InitData();
            }
            // Stops any running tween on the popup, such as a close animation whose completion
            // would otherwise deactivate the object right after it reopens.
            tranPopup.DOKill();
            tranPopup.DOScale(Vector3.one, 0.3f).OnComplete(() =>
             {
                 // The request is sent only after the popup has fully scaled in.
                 Controller.OnHandleUIEvent("RequestHistory");
             });
        }

        private void ShowHistory(object[] param)
        {
            BSFHistory[] lstBSFHistoryByUser = (BSFHistory[])param[0];

            for (int i = 0; i < lstBSFHistoryByUser.Length; i++)
            {
                GameObject itemHistory = ObjectPool.Spawn(ObjectPool.instance.startupPools[2].prefab, tranParentItem, Vector3.zero, Quaternion.identity);
                // Puts the i-th record at sibling position i, so the list follows the array order
                // whichever pooled object is reused.
                itemHistory.transform.SetSiblingIndex(i);
                ItemTaiXiuHistory itemTaiXiu = itemHistory.GetComponent<ItemTaiXiuHistory>();
                itemTaiXiu.InitData(lstBSFHistoryByUser[i].GameSession, lstBSFHistoryByUser[i].WinSlots, lstBSFHistoryByUser[i].Dices, mapSlotID);

                scrollRect.normalizedPosition = new Vector2(0, 1);
            }

        }
        private void ShowDetail(object[] param)
        {
            BSFHistoryByUser[] lstBSFHistoryByUser = (BSFHistoryByUser[])param[0];
            // The PopupDetail object must carry a TaiXiuHistoryMyBetView. It gets the records
            // along with the same label table.
            tranDetail.GetComponent<TaiXiuHistoryMyBetView>().ShowDetail(lstBSFHistoryByUser, mapSlotID);
        }
        private void ClickDetail()
        {
            Debug.Log("ViewDetail: ");
            Controller.OnHandleUIEvent("GetDetail");
            // The panel is shown at once, and its contents arrive later through ShowDetail.
            tranDetail.gameObject.SetActive(true);
        }

    }
}
