using BrareVo.Home.View;
using CoreBase;
using Interface;
/// <summary>
/// Script để xử lý trạng thái Badge trên Noti Menu
/// </summary>
public class Handler_PushScript : PopupScript 
{
    /// <summary>
    /// Create controller
    /// </summary>
    protected override IController CreateController()
    {
        return new Handler_PushController(this);
    }
    /// <summary>
    /// InitializeGame script in Start
    /// </summary>
    protected override void InitGameScriptInStart()
	{
		base.InitGameScriptInStart();
	}

	/// <summary>
	/// Only the inbox badge is refreshed, and only while the home screen exists.
	/// </summary>
	public void OnPush_ATH1()
	{
        if (HomeScript.Instance != null)
        {
            HomeScript.Instance.UpdateBadgerInbox();
        }
	}

	public void OnPush_ATH2()
	{

	}
    public void OnPush_ACC10()
    {
        
    }
}
