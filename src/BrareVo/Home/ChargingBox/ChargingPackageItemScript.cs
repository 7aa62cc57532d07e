/*
 * Shows one charging package in a list: UpdateInfor stores the package id and fills the Epic and
 * VND labels, and a click on btnCharging hands that stored id to ItemClickHandler when one is
 * assigned.
 */
using UnityEngine;
using UnityEngine.UI;
using CoUp.View;

namespace BrareVo.Home.ChargingBox 
{
	public class ChargingPackageItemScript : MonoBehaviour 
	{
		public delegate void ItemClick(string itemId);
		public ChargingPackageItemScript.ItemClick ItemClickHandler;

		public Text txtKon;
		public Text txtVnd;
		
		public UIButton btnCharging;

		private string itemId = string.Empty;

		private void Start()
		{
			if(btnCharging)
			{
				btnCharging.onClick.AddListener(BtnChargingClicked);
			}
		}

		public void UpdateInfor(string id, string kon, long vnd)
		{
			itemId = id;
			txtKon.text = string.Format("{0} EPIC", kon);
			txtVnd.text = string.Format("{0} VND", epic.common.Utils.formatNumber(vnd));
		}

		private void BtnChargingClicked()
		{
			if(ItemClickHandler != null)
			{
				ItemClickHandler(itemId);
			}
		}
	}
}
