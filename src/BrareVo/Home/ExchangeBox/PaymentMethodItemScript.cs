/*
 * Represents one payment method row. Start caches the row's Image, its imgSelected child and its
 * UIButton, so the row needs a child with that name. A click reports methodId to ItemClickHandler
 * when one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using CoUp.View;

namespace BrareVo.Home.ExchangeBox 
{
	public class PaymentMethodItemScript : MonoBehaviour 
	{
		public delegate void ItemClick(string methodId);
		public PaymentMethodItemScript.ItemClick ItemClickHandler;
		
		public string methodId;
		
		private Image imgState;
		private GameObject goSelected;
		
		private UIButton button;
	
		private void Start()
		{
			imgState = GetComponent<Image>();
			goSelected = transform.Find("imgSelected").gameObject;
			button = GetComponent<UIButton>();
			
			button.onClick.AddListener(BtnItemClicked);
		}
		
		public void BtnItemClicked() 
		{
			if(ItemClickHandler != null)
			{
				ItemClickHandler(methodId);
			}
		}
	}
}
