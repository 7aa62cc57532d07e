/*
 * Shows an avatar picker popup with a fade-and-scale animation. Clicking an avatar sends its array
 * index to AccountBoxViewScript as the new avatar, then closes the popup the same way the close
 * button does.
 */
#region

using CoUp.View;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

#endregion

namespace BrareVo.Home.AccountBox
{
	public class ChangeAvatarScript : MonoBehaviour
	{
		[SerializeField]
		private Button bgHide;


		[SerializeField]
		private UIButton btnClose;


		[SerializeField]
		private Transform container;

		[SerializeField]
		private UIButton[] listAvatars;

		private void Start ()
		{
			if (btnClose != null)
				btnClose.onClick.AddListener (BtnCloseClicked);

			for (var i = 0; i < listAvatars.Length; i++) {
				// Copied on each pass because the lambda would otherwise capture the shared loop
				// variable, and every button would report listAvatars.Length.
				var index = i;

				listAvatars [i].onClick.AddListener (() => BtnAvatarClicked (index));
			}
		}

		private void BtnAvatarClicked (int index)
		{
			if (AccountBoxViewScript.Instance) {
				// The index goes in as the avatar argument, as a string, so the third button sends
				// "2". The other text arguments are empty and the number is 0.
				AccountBoxViewScript.Instance.RequestChangeInfor (string.Empty, string.Empty, string.Empty, string.Empty, index.ToString (), 0);
			}
			BtnCloseClicked ();
		}

		private void BtnCloseClicked ()
		{
			ShowPopup (false);
		}

		public void ShowPopup (bool isShow)
		{
			if (isShow) {
				bgHide.gameObject.SetActive (true);
				container.transform.localScale = new Vector3 (1.5f, 1.5f, 0f);
				container.GetComponent<CanvasGroup> ().alpha = 0;
				container.GetComponent<CanvasGroup> ().DOFade (1f, 0.2f);
				container.transform.DOScale (Vector3.one, 0.2f);
			} else {
				container.GetComponent<CanvasGroup> ().DOFade (0, 0.2f);
				// The scale is collapsed to zero and the background hidden only after the 0.2 s
				// hide tween finishes.
				container.transform.DOScale (new Vector3 (1.5f, 1.5f, 1f), 0.2f).OnComplete (() => {
					container.transform.localScale = Vector3.zero;
					bgHide.gameObject.SetActive (false);
				});
			}
		}
	}
}
