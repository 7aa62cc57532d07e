using UnityEngine;
using Interface;
using CoreBase;
using epic.common;

/// <summary>
/// Guide popup with no controller. It only shows with the default effect.
/// </summary>
public class FourSpiritsPopupGuide : PopupViewScript
{
    #region Private region

    protected override Interface.IController CreateController()
    {
        return null;
    }

    protected override void InitGameScriptInAwake()
    {
        base.InitGameScriptInAwake();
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
        Show(Effect.NORMAL);
    }

        /// <summary>
        /// Thực hiện sau khi hoàn thành hiệu ứng show popup
        /// </summary>
    public override void OnStartShow()
    {
        base.OnStartShow();
    }

    #endregion
}
