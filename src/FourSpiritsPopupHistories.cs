/*
 * Popup listing past rounds. Show(controller) keeps the controller and opens the popup.
 * OnStartShow empties the pool and requests the history. FourSpiritsController passes the reply to
 * OnResponse_Histories, which adds one FourSpiritsItemHistory per entry, drawn through
 * cardsManager.
 */
using UnityEngine;
using Interface;
using CoreBase;
using GameProtocol.LPG;
using epic.common;

public class FourSpiritsPopupHistories : PopupViewScript
{
    #region Variables

    [SerializeField]
    ObjectPool objectPool;

    [SerializeField]
    private FourSpiritsCardsManager cardsManager;

    private FourSpiritsController controller;

    #endregion

    #region Private region

    protected override Interface.IController CreateController()
    {
        return null;
    }

    protected override void InitGameScriptInAwake()
    {
        base.InitGameScriptInAwake();
        objectPool.Init();
    }

    /// <summary>
    /// Show popup với effect mặc định.
    /// </summary>
    /// <param name="showEffect">Hiệu ứng hiển thị của popup.</param>
    public override void Show(Effect showEffect = Effect.NORMAL)
    {
        base.Show(showEffect);
    }
    #endregion

    #region Event process
    /// <summary>
    /// Show popup.
    /// </summary>
    /// <param name="controller">Controller.</param>
    public void Show(FourSpiritsController controller)
    {
        // Without a controller, OnStartShow sends no request and the list stays empty.
        this.controller = controller;
        Show(Effect.NORMAL);
    }

        /// <summary>
        /// Thực hiện sau khi hoàn thành hiệu ứng show popup
        /// </summary>
    public override void OnStartShow()
    {
        base.OnStartShow();
        // The pool is cleared before each request, so reopening the popup does not stack old rows
        // on top of new ones.
        objectPool.Reset();
        if (controller != null)
        {
            controller.Request_HistoriesLPG3();
        }
    }

    /// <summary>
    /// Rows are only appended here, since clearing happens in OnStartShow. Each pooled object needs
    /// a FourSpiritsItemHistory component.
    /// </summary>
    public void OnResponse_Histories(LPG3_Response response)
    {
        Debug.Log("OnResponse_Histories");
        foreach (LPGHistory history in response.Histories)
        {
            FourSpiritsItemHistory fourSpiritsItemHistory = objectPool.Get().GetComponent<FourSpiritsItemHistory>();
            fourSpiritsItemHistory.SetData(cardsManager, history);
        }
    }

    #endregion
}
