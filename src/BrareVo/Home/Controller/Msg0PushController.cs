/*
 * Handles server pushes in the MSG group. While registered, it accepts pushes tagged "MSG0", reads
 * the message out of the payload and forwards it to its view under the update name
 * "OnGetMessageMsg0". Registering and unregistering both go through the shared PushManager with
 * the same request code and this instance, so the two calls pair up.
 */
using UnityEngine;
using System.Collections;
using Network;
using GameProtocol.MSG;
using System.Collections.Generic;

namespace BrareVo.Home.Controller {
	public class Msg0PushController : CoreBase.Controller.PopupController {
		public Msg0PushController (Interface.IView view) : base (view)
		{

		}

		#region Start ...
		public override void StartController ()
		{
			base.StartController ();
		}

		public override void StopController ()
		{
			base.StopController ();
		}
		#endregion

		#region Register Server Message ...
		protected override void RegisterPushHandlers ()
		{
			base.RegisterPushHandlers ();
            PushManager.Instance.RegisterPushHandler(AppConfig.GameConfig.RequestCode.MSG, this);
		}
		public override void UnregisterPushHandlers ()
		{
			base.UnregisterPushHandlers ();
            PushManager.Instance.UnRegisterPushHandler(AppConfig.GameConfig.RequestCode.MSG, this);
		}

		/// <summary>
		/// Any push code other than "MSG0" falls through the switch, and the enumerator ends
		/// without doing anything.
		/// </summary>
		public override IEnumerator HandlePush (string coderun, Dictionary<byte, object> data)
		{
			switch (coderun) {
            case "MSG0":
                yield return OnPush_GetMessageMSG0(data);
                break;
			}
		}

        /// <summary>
        /// nhận thông tin message từ server
        /// </summary>
        /// <param name="data">Data.</param>
        private IEnumerator OnPush_GetMessageMSG0(Dictionary<byte, object> data)
        {
            MSG0_Push push = new MSG0_Push(data);
            // The event name must match a handler the view registered, such as
            // Msg0PushScript.OnGetMessageMsg0; the text travels as the first element of the array.
            View.OnUpdateView("OnGetMessageMsg0", new object[] { push.Message });
            yield return null;
        }
		#endregion
	}
}
