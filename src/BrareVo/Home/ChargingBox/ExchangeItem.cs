/*
 * Shows one exchangeable item and forwards its details to a listener when its button is pressed.
 * UpdateItemInfor caches the id, name and price, loads the icon by id and fills the texts, and a
 * click reports those cached values through ItemClickHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using CoUp.View;
using AssetBundles;

namespace BrareVo.Home.ChargingBox
{
    public class ExchangeItem : MonoBehaviour
    {
		public delegate void ItemClick (string ItemId, string ItemName,long ItemPrice);
		public ItemClick ItemClickHandler;
        public UIButton btnExchange;
        public Image imgItem;
        public Text txtName;
        public Text txtPrice;

        /// <summary>
        /// These are the values passed to ItemClickHandler; they keep these defaults until
        /// UpdateItemInfor runs.
        /// </summary>
        public string cacheItemId = string.Empty;
        public string cacheItemName = string.Empty;
        public long cacheItemPrice = 0L;

        void Start()
        {
            if (btnExchange)
            {
                btnExchange.onClick.AddListener(BtnExchangeClicked);
            }
        }

        public void UpdateItemInfor(string itemId, string name, long price)
        {
			cacheItemId = itemId;
			cacheItemName = name;
			cacheItemPrice = price;
		
			// The sprite arrives through a callback, so the icon may appear after the texts below.
			LoadAssetBundle.LoadSpriteToAtlas(TagAssetBundle.Tag_UI.TAG_UI_HOME, TagAssetBundle.AtlasName.EXCHANGE_ATLAS, itemId, (Sprite sprite) => {
				imgItem.sprite = sprite;
			});
			txtName.text = name;
			txtPrice.text = Utilites.MoneyHelper.FormatAbsoluteWithoutUnit(price);
        }

        public void BtnExchangeClicked()
        {
			// With no handler assigned, the click does nothing.
			if (ItemClickHandler != null)
            {
				ItemClickHandler (cacheItemId, cacheItemName, cacheItemPrice);
            }
        }
    }

}
