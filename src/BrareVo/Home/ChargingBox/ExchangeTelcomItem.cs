/*
 * Shows one telco with a dropdown of card values and reports the chosen card on click.
 * UpdateItemInfor caches the id, the value list and a rate, and fills the dropdown.
 * BtnExchangeClicked turns the selected value into an Epic cost and passes both numbers to
 * ItemClickHandler.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using CoUp.View;
using AssetBundles;
using Utilites;

namespace BrareVo.Home.ChargingBox
{
    public class ExchangeTelcomItem : MonoBehaviour
    {
		public delegate void ItemClick (string ItemId,int money,int price);
		public ItemClick ItemClickHandler;
        public UIButton btnExchange;
        public Image imgItem;
        public Dropdown dropdownMoney;

        [HideInInspector] public string cacheItemId;
        [HideInInspector] public int[] cacheMoneyPack;
        [HideInInspector] public float cacheRate;

        void Start()
        {
            if (btnExchange)
            {
                btnExchange.onClick.AddListener(BtnExchangeClicked);
            }
        }


        /// <summary>
        /// moneyPackage must hold at least one entry, since index 0 is read for the caption.
        /// </summary>
        public void UpdateItemInfor(string itemId, int[] moneyPackage, float rate)
        {
			cacheRate = rate;
			cacheItemId = itemId;
			cacheMoneyPack = moneyPackage;
			LoadAssetBundle.LoadSpriteToAtlas(TagAssetBundle.Tag_UI.TAG_UI_HOME, TagAssetBundle.AtlasName.EXCHANGE_ATLAS, itemId, (Sprite sprite) => {
				imgItem.sprite = sprite;
			});
			
			// Clearing first keeps the dropdown indexes aligned with cacheMoneyPack, which the
			// click handler relies on.
			dropdownMoney.ClearOptions();
			for (int i = 0; i < moneyPackage.Length; ++i)
			{
				dropdownMoney.options.Add(new Dropdown.OptionData(MoneyHelper.FormatAbsoluteWithoutUnit(moneyPackage[i])));
			}
			dropdownMoney.value = 0;
			dropdownMoney.captionText.text = MoneyHelper.FormatAbsoluteWithoutUnit(moneyPackage[0]);

        }

        public void BtnExchangeClicked()
        {
			if (ItemClickHandler != null)
            {
				// The dropdown index picks the package, and the cost is package times rate,
				// rounded. For example, 50000 at rate 1.1 gives 55000 as money and 50000 as price.
				ItemClickHandler (cacheItemId,(int)Math.Round(cacheMoneyPack[dropdownMoney.value] * cacheRate, 0),cacheMoneyPack[dropdownMoney.value]);
            }
        }
    }

}
