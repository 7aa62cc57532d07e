/*
 * Holds a preset cash amount and, once Start has wired its UIButton, passes that amount to
 * ItemClickHandler on each click. Nothing happens if no handler is assigned.
 */
#region

using CoUp.View;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

#endregion

namespace BrareVo.Home.AccountBox
{
	public class SafeboxItemScript : MonoBehaviour
	{
		public delegate void ItemClick (long cash);

		public ItemClick ItemClickHandler;


		public long cash;


		private UIButton button;

		private void Start ()
		{
			button = GetComponent<UIButton> ();
			button.onClick.AddListener (BtnItemClicked);
		}


		public void BtnItemClicked ()
		{
			if (ItemClickHandler != null) {
				ItemClickHandler (cash);
			}
		}
	}
}
