/*
 * Shows a two-button popup loaded from a Resources prefab and records which button was pressed in
 * a status field. The dismissal listener runs before the base dismissal and before the object is
 * destroyed, so callers read GetStatus inside that listener.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using Interface;

namespace epic.common
{
	public class ConfirmDialog : PopupViewScript 
	{
		
		public enum Status
		{ 
			CANCEL,
			CONFIRM,
		}
		
		[SerializeField] Text txtMessage;
		[SerializeField] Button btnConfirm;
		[SerializeField] Text txtBtnConfirm;
		[SerializeField] Text txtBtnCancel;
		
		Action<ConfirmDialog> _onDismissed;

		/// <summary>
		/// Holds CANCEL, the first enum value, until a button handler changes it.
		/// </summary>
		Status status;

		public static ConfirmDialog Create(string msg = "")
		{
			GameObject prefabs = Resources.Load<GameObject>("Prefabs/Common/ConfirmDialog");
			GameObject instance = Instantiate(prefabs, Static.Instance.tfPopups);
			ConfirmDialog controller = instance.GetComponent<ConfirmDialog>();
			controller.SetMessage(msg);
			return controller;
		}
		
		protected override Interface.IController CreateController ()
		{
			return null;
		}

		public override void OnShowed()
		{
			base.OnShowed ();
		}

		public override void OnStartShow()
		{
			base.OnStartShow ();
			
			// If SetOnButtonConfirmListener runs after this, its RemoveAllListeners also drops
			// this listener, and pressing confirm then no longer dismisses.
			btnConfirm.onClick.AddListener
			(
				() =>
				{
					
					status = Status.CONFIRM;
					Dismiss();
				}
			);
		}
		
		public override void OnDismissed()
		{
			if (_onDismissed != null) _onDismissed (this);
			
			base.OnDismissed ();
			
			Destroy(gameObject);
		}

		public void SetMessage(string msg)
		{
			txtMessage.text = msg;
		}

		public void SetBtnCancelTitle(string text)
		{
			txtBtnCancel.text = text;
		}
		
		public void SetBtnConfirmTitle(string text)
		{
			txtBtnConfirm.text = text;
		}
		
		public void SetOnDismissedListener(Action<ConfirmDialog> onDismissed)
		{
			_onDismissed = onDismissed;
		}

		/// <summary>
		/// The status listener is added before the caller's handler, so CANCEL is recorded by the
		/// time that handler runs.
		/// </summary>
		public void SetOnButtonCancelListener(UnityAction call)
		{
			btnClose.onClick.RemoveAllListeners ();
			btnClose.onClick.AddListener (() =>
			{
				status = Status.CANCEL;
			});
			btnClose.onClick.AddListener (call);
		}

		public void SetOnButtonConfirmListener(UnityAction call)
		{
			btnConfirm.onClick.RemoveAllListeners ();
			btnConfirm.onClick.AddListener
			(
				() => {
					status = Status.CONFIRM;
				}
			);
			btnConfirm.onClick.AddListener (call);
		}

		public Status GetStatus()
		{
			return status;
		}
	}
}
