/*
 * Receives server pushes for the ATH and ACC groups and turns them into badge counts in the shared
 * user info. RegisterPushHandlers and UnregisterPushHandlers add and remove this controller for
 * both groups with PushManager. HandlePush picks a handler by the exact coderun, runs it on
 * MonoInstance and waits for it; the handler then updates Handler_PushScript.
 */
using System.Collections;
using UnityEngine;
using CoreBase.Controller;
using Listener;
using Utilities.Custom;
using GameProtocol;
using View;
using Interface;
using System.Collections.Generic;
using CoreBase;
using GameProtocol.ACC;
using GameProtocol.ATH;

public class Handler_PushController : PopupController
{
	private Handler_PushScript view;
	public Handler_PushController(IView view)
		: base(view)
	{
		this.view = (Handler_PushScript)view;
	}

	#region RegisterPushHandlers

	protected override void RegisterPushHandlers()
	{
		base.RegisterPushHandlers();
		Network.PushManager.Instance.RegisterPushHandler("ATH", this);
		Network.PushManager.Instance.RegisterPushHandler("ACC", this);
		
	}

	public override void UnregisterPushHandlers()
	{
		base.UnregisterPushHandlers();
		Network.PushManager.Instance.UnRegisterPushHandler("ATH", this);
        Network.PushManager.Instance.UnRegisterPushHandler("ACC", this);
	}

	/// <summary>
	/// Only ATH1, ATH2 and ACC10 are handled; any other coderun in these groups falls through to
	/// the final yield and is ignored.
	/// </summary>
	public override IEnumerator HandlePush(string coderun, Dictionary<byte, object> data)
	{
		switch (coderun)
		{
			case "ATH1":
				yield return MonoInstance.Instance.StartCoroutine(HandlerPush_ATH1(coderun, data));
				break;
			case "ATH2":
				yield return MonoInstance.Instance.StartCoroutine(HandlerPush_ATH2(coderun, data));
				break;
			case "ACC10":
				yield return MonoInstance.Instance.StartCoroutine(HandlerPush_ACC10(coderun, data));
				break;
		}
		yield return null;
	}

    /// <summary>
    /// Thông báo chưa read Mail
    /// </summary>
    IEnumerator HandlerPush_ATH1(string coderun, Dictionary<byte, object> data)
	{
		ATH1_Push push = new ATH1_Push(data);

        // The mail badge is set to 1 as a flag, not to a count taken from the push.
        AppConfig.ClientConfig.UserInfo.MAIL_BADGER_NUMBER = 1;

        view.OnPush_ATH1();

		yield return null;
	}

    /// <summary>
    /// Push Noti badger total new Person Msg total
    /// </summary>
    IEnumerator HandlerPush_ATH2(string coderun, Dictionary<byte, object> data)
	{
		Debug.Log("HandlerPush_ATH2");
		ATH2_Push push = new ATH2_Push(data);

        // A negative value leaves that badge unchanged. For example, DotChat -1 with DotMail 3
        // keeps the chat admin badge and sets the mail badge to 3. A broadcast then tells
        // listeners to refresh their badges.
        if (push.DotChat >= 0)
            AppConfig.ClientConfig.UserInfo.CHAT_ADMIN_BADGE_NUMBER = push.DotChat;

        if (push.DotMail >= 0)
            AppConfig.ClientConfig.UserInfo.MAIL_BADGER_NUMBER = push.DotMail;

        if (push.TotalMsg >= 0)
            AppConfig.ClientConfig.UserInfo.CHAT_BADGE_NUMBER = push.TotalMsg;

        if (push.InviteTotal >= 0)
            AppConfig.ClientConfig.UserInfo.FRIENDS_BADGE_NUMBER = push.InviteTotal;

		Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP, Broadcast.MessageType.UpdateBadge, null);

		view.OnPush_ATH2();
        yield return null;
	}

    /// <summary>
    /// Push ACC10: Notify BadgeNum Friends Request, NewMsg
    /// </summary>
    IEnumerator HandlerPush_ACC10(string coderun, Dictionary<byte, object> data)
	{
		ACC10_Push push = new ACC10_Push(data);

        // Unlike ATH2, these values are copied without a range check, so a negative count is
        // stored as it is.
        AppConfig.ClientConfig.UserInfo.FRIENDS_BADGE_NUMBER = push.InviteTotal;
        AppConfig.ClientConfig.UserInfo.CHAT_BADGE_NUMBER = push.MsgTotal;

        Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP, Broadcast.MessageType.UpdateBadge, null);

		view.OnPush_ACC10();
        yield return null;
	}

	#endregion

}
