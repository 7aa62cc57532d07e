using UnityEngine;
using Interface;
using CoreBase;
using epic.common;
using GameProtocol.LPG;

/// <summary>
/// Popup for the top-winners list, with rank images taken by position from sprRanks.
/// </summary>
public class FourSpiritsPopupHonors : PopupViewScript
{
    #region Variables

    [SerializeField]
    ObjectPool objectPool;
    [SerializeField]
    Sprite[] sprRanks;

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
        this.controller = controller;
        Show(Effect.NORMAL);
    }

        /// <summary>
        /// Thực hiện sau khi hoàn thành hiệu ứng show popup
        /// </summary>
    public override void OnStartShow()
    {
        // Clears the list, then requests fresh data each time the popup opens.
        base.OnStartShow();
        objectPool.Reset();
        if (controller != null)
        {
            controller.Request_HonorsLPG4();
        }
    }

    public void OnResponse_Honors(LPG4_Response response)
    {
        int i = 0;
        foreach (LPGGlory glory in response.Glories)
        {
            FourSpiritsItemHonors fourSpiritsItemHonors = objectPool.Get().GetComponent<FourSpiritsItemHonors>();
            // sprRanks needs at least as many sprites as entries in the reply, or indexing throws.
            fourSpiritsItemHonors.SetData(sprRanks[i], glory);
            ++i;
        }
    }

    #endregion
}
