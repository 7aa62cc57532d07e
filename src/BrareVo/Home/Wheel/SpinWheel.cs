/*
 * Runs the lucky wheel popup. It opens with a fade and scale animation, asks its controller for
 * the prize list, and draws the prizes on the slots. A spin click locks the buttons and requests a
 * result. Replies arrive as named update events registered in InitGameScriptInStart; a spin reply
 * starts a coroutine that turns a wheel freely, eases it onto the prize's slot, then reports the
 * prize. The isSpin flag and the button states are shared by the click handler, the spin
 * coroutines and SpinError. One of the latter two must clear them before another spin is accepted.
 * SpinWheelController raises OnDisplaySpinData2 and OnSpin2 for the second wheel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Base.Utils;
using Broadcast;
using CoreBase;
using DG.Tweening;
using epic.common;
using GameProtocol;
using GameProtocol.SPN;
using BrareVo.Home.Controller;
using BrareVo.Home.View;
using AssetBundles;
using Network;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using CoUp.View;

namespace BrareVo.Home.Wheel
{
	public class SpinWheel : PopupScript
	{
		/// <summary>
		/// Values match the integer Type codes of SpinItem prizes; the switches below compare them
		/// through int casts.
		/// </summary>
		public enum EType
		{
			CASH =0,
			ITEM = 1,
			FREE_SPIN = 2,
			FAIL =3,
			ROLL = 4,
			POKEMON =5,
			MINI_POKER = 6,
			ANGRY_BIRD = 7,
			TELCO = 8,
			IPHONE = 9,
		} 
		//Button
		public UIButton btnSpin;
		public UIButton btnCloseWheel;
		//Slot
		public Transform wheel;
		public Transform wheel2;
		public Transform wheel3;

		public GameObject container;
		public Transform bgHide;
		public List<GameObject> lstSlotItems;
		public List<GameObject> lstSlotItems2;
		public List<GameObject> lstSlotItems3;
		public Text spinCountTxt; 
		public Image lightOn1;
		public Image lightOff1;
		public Image lightOn2;
		public Image lightOff2;
		/// <summary>
		/// True while the popup is open; keeps TurnLightOnOff looping.
		/// </summary>
		private bool openSpin = false;
		/// <summary>
		/// Seconds of free spinning before a wheel starts easing onto its target.
		/// </summary>
		private float timeStop = 2f;
		private float TIME_SHOW_UP = .2f;
		private bool stoped =false;
		/// <summary>
		/// Set on a spin click and cleared when the spin animation ends or the request fails;
		/// blocks a second request in the meantime.
		/// </summary>
		private bool isSpin;
		private string messageDialog = string.Empty; 
		/// <summary>
		/// Cash values carried by spin replies, later written to the user's balances by
		/// CalculateResult and CalculateResult3.
		/// </summary>
		private long cashReponse;
		private long cashGoldRes;
		private int totalSpin;
		/// <summary>
		/// Handles to running spin coroutines, so a new reply can stop the previous one for the
		/// same wheel.
		/// </summary>
		private Coroutine IEnumSpinCor;
		private Coroutine IEnumSpinCor2;
		private Coroutine IEnumSpinCor3;
		//Turn light
		private Coroutine turnLight;
		protected override Interface.IController CreateController()
		{
			return new SpinWheelController(this);
		}
		protected override void InitGameScriptInAwake()
		{
			base.InitGameScriptInAwake();
			btnSpin.onClick.AddListener(OnClickSpinBtn);

			btnCloseWheel.onClick.AddListener(OnClickCloseWheel);
		}
		protected override void InitGameScriptInStart ()
		{
			base.InitGameScriptInStart ();


			// Each handler is registered by its method and matched to the name the controller
			// passes to OnUpdateView, such as "OnSpin2".
			RegisterUpdateEvent (ShowErrorDialog);
			RegisterUpdateEvent (SpinError);
			RegisterUpdateEvent (OnDisplaySpinData);
			RegisterUpdateEvent (OnDisplaySpinData2);
			RegisterUpdateEvent (OnDisplaySpinData3);
			RegisterUpdateEvent (OnSpin);
			RegisterUpdateEvent (OnSpin2);
			RegisterUpdateEvent (OnSpin3);
		}
		protected override void DestroyGameScript()
		{
			base.DestroyGameScript();
			EventManager.Instance.UnSubscribeTopic (EventManager.CLOSE_FEATURE_POPUP, OnClickCloseWheel);
		}

		void OnClickCloseWheel() {
			EnableButon ();
			ShowPopup (false);
		}
		void OnClickSpinBtn ()
		{
			// Ignores extra clicks while a request or animation is pending.
			if (!isSpin) {
				isSpin = true;
				DisableButton ();
			
				RequestGetSpinResult ();
			}
		}
		IEnumerator TurnLightOnOff ()
		{
			// Every 0.2 seconds swaps the on and off images of both light pairs; stops once the
			// close animation clears openSpin.
			while (openSpin) {
				yield return new WaitForSeconds (0.2f);

				lightOn1.enabled = !lightOn1.enabled;
				lightOff1.enabled = !lightOff1.enabled;

				lightOn2.enabled = !lightOn2.enabled;
				lightOff2.enabled = !lightOff2.enabled;
			}
			yield return null;
		}

		IEnumerator IEnumSpin (SpinItem spinItem)
		{
			float speed = 1000;
			float tempTimeStop = timeStop;
			// Phase one spins clockwise at 1000 degrees per second for about timeStop seconds,
			// stepping once per physics step.
			while (tempTimeStop - Time.deltaTime > 0) {
				tempTimeStop -= Time.deltaTime;
				wheel.Rotate(0,0,-speed * Time.deltaTime);
				yield return new WaitForFixedUpdate();
			}
			//target
			float target = spinItem.Index;
			// Each slot spans 45 degrees, and two extra full turns are added. For example, Index 3
			// gives 3*45-360 = -225, then -945.
			float target_angle = (target * 45) - 360;
			//intrigue
			float intrigue = -5 + Random.Range (-8f, 15f);
			target_angle -= 720;
			float current_angle = wheel.eulerAngles.z;
			// Phase two loops until the angle's magnitude is within one degree of the target's.
			// Speed moves toward the remaining distance, capped at 500, so the wheel slows as it
			// nears the slot; the angle then moves toward the target by speed times frame time.
			while (Mathf.Abs (current_angle) + 1 < Mathf.Abs (target_angle + intrigue)) {
				speed = Mathf.MoveTowards (speed, Mathf.Min (500, Mathf.Abs (current_angle - intrigue - target_angle)), Time.deltaTime * 2 * (Mathf.Abs (speed) + 0.5f));
				current_angle = Mathf.MoveTowards (current_angle, target_angle + intrigue, speed * Time.deltaTime);
				wheel.transform.eulerAngles = Vector3.forward * current_angle;
				yield return 0;
			}
			yield return new WaitForFixedUpdate ();
			// The next spin is unlocked before the prize is shown.
			isSpin = false;
			EnableButon ();
			CalculateResult (spinItem);

			// After 0.2 seconds, any text gathered in messageDialog is shown as a second alert.
			yield return new WaitForSeconds(0.2f);
			DisplayDialogMessage ();
			yield return null;
		}
		IEnumerator IEnumSpin2 (SpinItem spinItem)
		{
			
			float speed = 1000;
			float tempTimeStop = timeStop;
			while (tempTimeStop - Time.deltaTime > 0) {
				tempTimeStop -= Time.deltaTime;
				wheel2.Rotate(0,0,-speed * Time.deltaTime);
				yield return new WaitForFixedUpdate();
			}
			//target
			float target = spinItem.Index;
			// The second wheel uses 30-degree slots, so Index 5 targets 5*30-360-720 = -930 before
			// the offset.
			float target_angle = (target * 30) - 360;
			//intrigue
			float intrigue = -5 + Random.Range (-8f, 15f);
			target_angle -= 720;
			float current_angle = wheel2.eulerAngles.z;
			while (Mathf.Abs (current_angle) + 1 < Mathf.Abs (target_angle + intrigue)) {
				speed = Mathf.MoveTowards (speed, Mathf.Min (500, Mathf.Abs (current_angle - intrigue - target_angle)), Time.deltaTime * 2 * (Mathf.Abs (speed) + 0.5f));
				current_angle = Mathf.MoveTowards (current_angle, target_angle + intrigue, speed * Time.deltaTime);
				wheel2.transform.eulerAngles = Vector3.forward * current_angle;
				yield return 0;
			}
			yield return new WaitForFixedUpdate ();
			isSpin = false;
			EnableButon ();
			CalculateResult2 (spinItem);

			yield return null;
		}

		IEnumerator IEnumSpin3 (SpinItem spinItem)
		{
			float speed = 1000;
			float tempTimeStop = timeStop;
			while (tempTimeStop - Time.deltaTime > 0) {
				tempTimeStop -= Time.deltaTime;
				wheel3.Rotate(0,0,-speed * Time.deltaTime);
				yield return new WaitForFixedUpdate();
			}
			//target
			float target = spinItem.Index;
			float target_angle = (target * 45) - 360;
			//intrigue
			float intrigue = -5 + Random.Range (-8f, 15f);
			// The third wheel adds three full turns instead of two; Index 2 gives 2*45-360-1080 =
			// -1350.
			target_angle -= 1080;
			float current_angle = wheel3.eulerAngles.z;
			while (Mathf.Abs (current_angle) + 1 < Mathf.Abs (target_angle + intrigue)) {
				speed = Mathf.MoveTowards (speed, Mathf.Min (500, Mathf.Abs (current_angle - intrigue - target_angle)), Time.deltaTime * 2 * (Mathf.Abs (speed) + 0.5f));
				current_angle = Mathf.MoveTowards (current_angle, target_angle + intrigue, speed * Time.deltaTime);
				wheel3.transform.eulerAngles = Vector3.forward * current_angle;
				yield return 0;
			}
			yield return new WaitForFixedUpdate ();
			isSpin = false;
			EnableButon ();
			CalculateResult3 (spinItem);

			yield return null;
		}
		void CalculateResult (SpinItem spinItem)
		{
			var tempMoney = Utilites.MoneyHelper.FormatAbsoluteWithoutUnit (spinItem.Amount);
			switch (spinItem.Type) {
			case (int)EType.CASH:
				// CASH prizes store the cash value carried by the reply, not the prize amount,
				// then refresh the home screen's money display.
				AppConfig.ClientConfig.UserInfo.CASH_SILVER = cashReponse;
				if (HomeScript.Instance) {
					HomeScript.Instance.UpdateUserMoney (-1);
				}
				AlertDialog.Create ("Chúc mừng bạn đã nhận được " + tempMoney + " Epic Bạc").Show ();
				break;
			case (int)EType.ITEM:
				AlertDialog.Create ("Chúc mừng bạn đã nhận được thẻ cào " + tempMoney + ".Vui lòng kiểm tra lại hòm thư.").Show();
				break;
			case (int)EType.FREE_SPIN:
				break;
			default:
				break;
			}
		}
		void CalculateResult2 (SpinItem spinItem)
		{
			Debug.Log ("CalculateResult2CalculateResult2: "+ spinItem.Type);
			switch (spinItem.Type) {
			case (int)EType.CASH:
				AlertDialog.Create(string.Format("Chúc mừng bạn đã nhận được {0} EPIC",spinItem.Amount.formatNumber())).Show();
				break;
			case (int)EType.ROLL:
				AlertDialog.Create(string.Format("Chúc mừng bạn đã nhận được {0} EPIC",spinItem.Amount.formatNumber())).Show();
				break;
			case (int)EType.ITEM:
				AlertDialog.Create(string.Format("Chúc mừng bạn đã nhận được thẻ cào {0} .Vui lòng kiểm tra lại hòm thư.",spinItem.Amount.formatNumber())).Show();
				break;
			case (int)EType.FREE_SPIN:
				break;
			default:
				break;
			}

			// Every result, including FREE_SPIN and unknown types, broadcasts CashChanged so
			// listeners refresh the balance.
			BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
		}
		void CalculateResult3 (SpinItem spinItem)
		{
			var tempMoney = Utilites.MoneyHelper.FormatAbsoluteWithoutUnit (spinItem.Amount);
			switch (spinItem.Type) {
			case (int)EType.CASH:
				AppConfig.ClientConfig.UserInfo.CASH_GOLD = cashGoldRes;
				if (HomeScript.Instance) {
					HomeScript.Instance.UpdateUserMoney (-1);
				}
				if (spinItem.Amount > 0) {
					// Appends the gold amount to messageDialog, which IEnumSpin shows after its
					// own result alert.
					messageDialog = messageDialog + "và " + tempMoney + " Epic";
				}
				break;
			case (int)EType.ITEM:
				break;
			case (int)EType.FREE_SPIN:
				break;
			default:
				break;
			}
		}
		private void EnableButon ()
		{
			btnSpin.interactable = true;
			btnCloseWheel.interactable = true;
		}

		private void DisableButton ()
		{
			btnSpin.interactable = false;
			btnCloseWheel.interactable = false;
		}

		/// <summary>
		/// Locks only closing while the first wheel animates, leaving the spin button's state to
		/// OnSpin.
		/// </summary>
		private void DisableCloseButton ()
		{
			
			btnCloseWheel.interactable = false;
		}

		public void ShowPopup (bool isShow)
		{
			if (isShow) {
				openSpin = true;
				// Starting angles are whole slots: 45 degrees times 0 to 6 for the first and third
				// wheels, and 30 degrees times 0 to 10 for the second.
				wheel.transform.localRotation = Quaternion.Euler (0, 0, 45 * Random.Range (0, 7));
				wheel2.transform.localRotation = Quaternion.Euler(0,0,30*Random.Range(0,11));
				wheel3.transform.localRotation = Quaternion.Euler (0, 0, 45 *Random.Range (0, 7));
				// The container starts at 1.5 scale and fully transparent, then fades in and
				// shrinks to 1 over 0.2 seconds.
				container.transform.localScale = new Vector3 (1.5f, 1.5f, 0);
				container.GetComponent<CanvasGroup>().alpha = 0;
				container.GetComponent<CanvasGroup>().DOFade (1, TIME_SHOW_UP);

				// The light coroutine restarts and the prize list is requested only once the
				// opening animation completes. Any previous light coroutine is stopped first, so
				// two never toggle the lights together.
				container.transform.DOScale (Vector3.one, 0.2f).OnComplete (() => {
					bgHide.gameObject.SetActive (true);
					if (turnLight != null) {
						StopCoroutine(turnLight);
					}
					turnLight = StartCoroutine (TurnLightOnOff ());
					RequestGetSpinData ();
				});

			
		} else {
			StopCoroutine (TurnLightOnOff());
			container.GetComponent<CanvasGroup>().DOFade (0, TIME_SHOW_UP);
			// After the closing animation, the light loop flag is cleared and the whole popup
			// object is destroyed; reopening builds a new one through SpinWheelInitializer.
			container.transform.DOScale (new Vector3 (1.5f, 1.5f, 1), 0.2f).OnComplete (() => {
				openSpin = false;
				container.transform.localScale = Vector3.zero;
				bgHide.gameObject.SetActive (false);
				Destroy (gameObject);
			});
		}

	}
	private void RequestGetSpinData(){
			Controller.OnHandleUIEvent ("Request_SPN0");
	}
	private void RequestGetSpinResult(){
		
			Controller.OnHandleUIEvent ("Request_SPN1");
	}

	private void ShowErrorDialog (params object[] param) {
			// param[0] must be a string; a null or empty message shows nothing.
			string message = (string)param[0];
			if (!string.IsNullOrEmpty(message))
			{
				AlertDialog.Create(message).Show();
			}
		}
	private void OnDisplaySpinData(object[] param)
	{
		if (param == null) {
			return;
		}
			// param[0] must be a SpinItem array and param[1] a boxed int; a different boxed type
			// makes the unboxing cast throw.
			SpinItem[] spinItems = (SpinItem[])param [0];
			totalSpin = (int)param [1];
			spinCountTxt.text = totalSpin.ToString ();
			// No spins left disables the spin button; otherwise it is enabled.
			if (totalSpin <= 0) {
				btnSpin.interactable = false;
			} else {
				btnSpin.interactable = true;
			}
			//Display Item
			if(spinItems == null || spinItems.Length <= 0) {
				return;
			}
			// Prizes map to slots by position, so lstSlotItems needs at least as many entries as
			// the array.
			for (int i = 0; i < spinItems.Length; i++) {
				Text txtAward = lstSlotItems [i].GetComponentInChildren<Text> ();
				switch (spinItems [i].Type) {
				case (int)EType.CASH:
					Image img = lstSlotItems[i].GetComponentInChildren<Image>();
					// Amounts are shortened: 500 shows as 500, 25000 as 25K, and 2000000 as 2M.
					if (spinItems [i].Amount / 1000 < 1) {
						txtAward.text = string.Format("{0}",spinItems [i].Amount);
					} else if (spinItems [i].Amount / 1000 < 1000) {
						txtAward.text = string.Format("{0}K",spinItems [i].Amount / 1000);
					} else {
						txtAward.text = string.Format("{0}M",spinItems [i].Amount / 1000000);
					}
					break;
				case (int)EType.ITEM:
					break;
				case (int)EType.FREE_SPIN:
					break;
				default:
					break;
				}
			}
		}

	private void OnDisplaySpinData2(object[] param)
	{
			if (param == null) {
				return;
			}
			SpinItem[] spinItems = (SpinItem[])param[0];
			totalSpin = (int)param [1];
			spinCountTxt.text = totalSpin.ToString ();
			if (spinItems != null && spinItems.Length > 0) {
				for (int i = 0; i < spinItems.Length; i++) {
					// img is declared inside the loop, so each sprite-load callback updates its
					// own slot.
					Image img = lstSlotItems2[i].GetComponentInChildren<Image>();
					Text txtAward = lstSlotItems2 [i].GetComponentInChildren<Text> ();
					switch (spinItems [i].Type) {
					case (int)EType.TELCO:
						// The sprite arrives through a callback from the asset bundle atlas. It is
						// then tinted to opaque white over 0.5 seconds and sized to the sprite.
						LoadAssetBundle.LoadSpriteToAtlas (TagAssetBundle.Tag_UI.TAG_UI_HOME, TagAssetBundle.AtlasName.LUCKY_WHEEL_ATLAS
							, "spin_telco", (Sprite sprite) => {
								img.sprite = sprite;
								img.DOColor(new Color32(255, 255, 255, 255), 0.5f);
								img.SetNativeSize();
							});
						if (spinItems [i].Amount / 1000 < 1) {
							txtAward.text = string.Format("{0}",spinItems [i].Amount);
						} else if (spinItems [i].Amount / 1000 < 1000) {
							txtAward.text = string.Format("{0}K",spinItems [i].Amount / 1000);
						} else {
							txtAward.text = string.Format("{0}M",spinItems [i].Amount / 1000000);
						}
						break;
					case (int)EType.IPHONE:
						LoadAssetBundle.LoadSpriteToAtlas (TagAssetBundle.Tag_UI.TAG_UI_HOME, TagAssetBundle.AtlasName.LUCKY_WHEEL_ATLAS
							, "spin_iphonex", (Sprite sprite) => {
								img.sprite = sprite;
								img.rectTransform.localPosition = new Vector3(0,5,0);
								img.DOColor(new Color32(255, 255, 255, 255), 0.5f);
								img.SetNativeSize();
							});
						// IPHONE slots show the picture with no text.
						txtAward.text = null;
						break;
					case (int)EType.FAIL:
						// FAIL, FREE_SPIN and ROLL load their sprites from Resources directly;
						// FAIL and FREE_SPIN images are also tilted.
						img.sprite = Resources.Load<Sprite>("SpinWheel/spin_sad");
						img.DOColor(new Color32(255, 255, 255, 255), 0.5f);
						img.SetNativeSize();
						img.rectTransform.localRotation = Quaternion.Euler (0, 0, -75);
						txtAward.text = "Trượt";

						break;
					case (int)EType.FREE_SPIN:
						img.sprite = Resources.Load<Sprite>("SpinWheel/spin_free");
						img.DOColor(new Color32(255, 255, 255, 255), 0.5f);
						img.SetNativeSize();
						img.rectTransform.localRotation = Quaternion.Euler (0, 0, -15);
						txtAward.text = spinItems [i].Amount.ToString();
						break;
					case (int)EType.ROLL:
						img.sprite = Resources.Load<Sprite>("SpinWheel/spin_r_gold");
						img.DOColor(new Color32(255, 255, 255, 255), 0.5f);
						img.SetNativeSize();
						txtAward.text = spinItems [i].Amount.abbreviateNumber();
						break;
					default:
						break;
					}
				}
			}
		}
	private void OnDisplaySpinData3(object[] param)
	{
			if (param == null) {
				return;
			}
			SpinItem[] spinItems = (SpinItem[])param[0];
			totalSpin = (int)param [1];
			spinCountTxt.text = totalSpin.ToString ();
			if (spinItems != null && spinItems.Length > 0) {
				for (int i = 0; i < spinItems.Length; i++) {
					Text txtAward = lstSlotItems3[i].GetComponentInChildren<Text> ();
					switch (spinItems [i].Type) {
					case (int)EType.ROLL:
						Image img = lstSlotItems3[i].GetComponentInChildren<Image>();
						if (spinItems [i].Amount / 1000 < 1) {
							txtAward.text = string.Format("{0}",spinItems [i].Amount);
						} else if (spinItems [i].Amount / 1000 < 1000) {
							txtAward.text = string.Format("{0}K",spinItems [i].Amount / 1000);
						} else {
							txtAward.text = string.Format("{0}M",spinItems [i].Amount / 1000000);
						}
						break;
					case (int)EType.FAIL:
						txtAward.text = "Trượt";
						Image spriteAward3 = lstSlotItems3[i].GetComponentInChildren<Image>();
						break;
					case (int)EType.ITEM:
						break;
					case (int)EType.FREE_SPIN:
						break;
					default:
						break;
					}
				}
			}
		}

		private void SpinError (object[] param)
		{
			// Reached when a spin request fails, so the wheel stays still and both buttons become
			// usable again.
			isSpin = false;
			EnableButon ();
		}

		private void OnSpin (object[] param)
		{
			if (param == null) {
				return;
			}
			DisableCloseButton ();
			SpinItem spinItem = (SpinItem)param [0];
			// param[1] is unboxed as a long and param[2] as an int, matching the order
			// SpinWheelController passes.
			cashReponse = (long)param [1];
			totalSpin = (int)param [2];
			spinCountTxt.text = totalSpin.ToString ();
			if (totalSpin <= 0) {
				btnSpin.interactable = false;
			}
			// A running spin for this wheel is stopped before the new one starts, so only one
			// coroutine drives the transform.
			if (IEnumSpinCor != null) {
				StopCoroutine (IEnumSpinCor);
			}
			IEnumSpinCor = StartCoroutine (IEnumSpin (spinItem));
		}

		private void OnSpin2 (object[] param)
		{
			if (param == null) {
				return;
			}
			SpinItem spinItem = (SpinItem)param [0];
			cashReponse = (long)param [1];
			totalSpin = (int)param [2];
			spinCountTxt.text = totalSpin.ToString ();
			if (totalSpin <= 0) {
				btnSpin.interactable = false;
			}
			if (IEnumSpinCor2 != null) {
				StopCoroutine (IEnumSpinCor2);
			}
			IEnumSpinCor2 = StartCoroutine (IEnumSpin2 (spinItem));
		}

		private void OnSpin3 (object[] param)
		{
			if (param == null) {
				return;
			}
			SpinItem spinItem = (SpinItem)param [0];
			// The third wheel reads only the prize and the gold value; the spin count is left
			// untouched.
			cashGoldRes = (long)param [1];
			if (IEnumSpinCor3 != null) {
				StopCoroutine (IEnumSpinCor3);
			}
			IEnumSpinCor3 = StartCoroutine (IEnumSpin3 (spinItem));
		}

		private void DisplayDialogMessage ()
		{
			// Shows the text built up by CalculateResult3, if there is any.
			if (!string.IsNullOrEmpty (messageDialog)) {
				AlertDialog.Create (messageDialog).Show ();
			}
		}

	}
}
