/*
 * Shows the recent-results popup. Opening slides the Background panel in and then asks
 * HistoryResultController for data. Each "ShowResult" update spawns one pooled row under Grid, and
 * closing slides the panel out, deactivates it and recycles all rows.
 */
using UnityEngine;
using CoreBase;
using Interface;
using Controller.GamePlay.TaiXiu;
using Manager.MsgShow;
using GameProtocol.BSF;
using EnumDefine;
using CoUp.View;
using DG.Tweening;
using Co;

namespace View.GamePlay.TaiXiu
{
    public class HistoryResultView : PopupScript
    {
        Transform tranMove;
        Transform gridParent;
        UIButton btnClose;

        protected override void InitGameScriptInAwake()
        {
            base.InitGameScriptInAwake();
            InitData();
            // Registers ShowResult as the handler for the controller's "ShowResult" updates.
            this.RegisterUpdateEvent(ShowResult);
        }

        void InitData()
        {
            this.tranMove = this.transform.Find("Background");
            this.gridParent = tranMove.Find("Grid");
        }

        protected override Interface.IController CreateController()
        {
            return new HistoryResultController(this);
        }

        protected override void InitGameScriptInStart()
        {
            base.InitGameScriptInStart();
        }

        protected override void DestroyGameScript()
        {
            base.DestroyGameScript();
        }

        public void BtnClickClose()
        {
            // Recycling every row after closing means the next open starts with an empty grid.
            tranMove.DOLocalMoveX(650, 0.35f).OnComplete(() =>
            {
                this.gameObject.SetActive(false);
                ObjectPool.RecycleAll(ObjectPool.instance.startupPools[(int)ObjectPoolPrefab.TAIXIU_ITEM_HISTORY_RESULT].prefab);
            });
        }

        public void OpenHistory()
        {
            // Looks the panel up again if the grid reference is missing.
            if (this.gridParent == null)
            {
                InitData();
            }
            // The request goes out only after the 0.35 s slide to x = 465 has finished.
            tranMove.DOLocalMoveX(465, 0.35f).OnComplete(() =>
            {
                this.Controller.OnHandleUIEvent("RequestHistory", new object[0]);
            });
        }

        void ShowResult(object[] param)
        {
            // The first parameter must be a BSFHistory, or the cast throws.
            BSFHistory history = (BSFHistory)param[0];

            GameObject gob = ObjectPool.Spawn(ObjectPool.instance.startupPools[(int)ObjectPoolPrefab.TAIXIU_ITEM_HISTORY_RESULT].prefab,this.gridParent,Vector3.zero,Quaternion.identity);
            gob.GetComponent<ItemHistoryResult>().InitData(history.Dices);
        }
      
    }
}
