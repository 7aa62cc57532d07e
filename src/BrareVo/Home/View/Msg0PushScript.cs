/*
 * Wraps a popup view around Msg0PushController: the controller passes each pushed MSG0 text here,
 * and this view shows it in an alert.
 */
using UnityEngine;
using BrareVo.Home.Controller;
using Interface;

namespace BrareVo.Home.View {
	public class Msg0PushScript : CoreBase.PopupScript {
        public Msg0PushScript()
		{
		}
		protected override IController CreateController ()
		{
			return new  Msg0PushController (this);
		}

		protected override void InitGameScriptInAwake ()
		{
			base.InitGameScriptInAwake ();
            RegisterUpdateEvent(OnGetMessageMsg0);
		}

        private void OnGetMessageMsg0(object[] param)
        {
            // The text is the first parameter; null or empty text shows nothing.
            string noti = (string)param[0];
            if (!string.IsNullOrEmpty(noti))
            {
                epic.common.AlertDialog.Create(noti).Show(epic.common.PopupViewScript.Effect.NORMAL);
            }
        }

		/// <summary>
		/// Start this instance.
		/// </summary>
		protected override void InitGameScriptInStart ()
		{
			base.InitGameScriptInStart ();
		}
	}
}
