/*
 * Builds a message popup from a prefab loaded from Resources, parents it under the shared popups
 * transform and sets its text. When the base popup reports dismissal, it calls the optional
 * listener with itself and then destroys its own game object, so each dialog instance is used
 * once.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;
using Interface;

namespace epic.common
{
	public class AlertDialog : PopupViewScript {
		[SerializeField] Text txtMessage;
		
		Action<AlertDialog> _onDismissed;
		
		public static AlertDialog Create(string msg = "")
		{
			GameObject prefabs = Resources.Load<GameObject>("Prefabs/Common/AlertDialog");
			GameObject instance = Instantiate(prefabs, Static.Instance.tfPopups);
			AlertDialog controller = instance.GetComponent<AlertDialog>();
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
		}
		
		public override void OnDismissed()
		{
			base.OnDismissed ();
			
			if (_onDismissed != null)
				_onDismissed(this);
			
			Destroy(gameObject);
		}
		
		public void SetMessage(string msg)
		{
			txtMessage.text = msg;
		}

		public void SetOnDismissedListener(Action<AlertDialog> onDismissed)
		{
			_onDismissed = onDismissed;
		}

		/// <summary>
		/// Removes every listener already on the inherited close button before adding the given
		/// one, so only the last call's handler stays.
		/// </summary>
		public void SetOnButtonCancelListener(UnityAction call)
		{
			btnClose.onClick.RemoveAllListeners ();
			btnClose.onClick.AddListener (call);
		}
	}
}
