/*
 * Binds one owned gift card to its row: the value text, a Use button that asks the controller to
 * redeem the card, a Give button that opens the give popup for it, and an overlay that the row
 * button opens and a tap on the overlay closes.
 */
using UnityEngine;
using UnityEngine.UI;
using BrareVo.Home.ChargingBox;

public class ExchangeItemMyCard : MonoBehaviour
{
    [SerializeField] private Button btn;
    [SerializeField] private Button btnOverlay;
    [SerializeField] private Button btnUse;
    [SerializeField] private Button btnGive;
    [SerializeField] private Text textValue;

    public void SetData(ChargingBoxController controller, ExchangePopupGiveGiftCard popupGiveGiftCard, GameProtocol.COU.GiftCard giftCard)
    {
        // The overlay starts hidden each time a card is bound.
        btnOverlay.gameObject.SetActive(false);
        textValue.text = giftCard.Price;

        // Listeners are cleared before adding because pooled rows get bound again to other cards.
        btnUse.onClick.RemoveAllListeners();
        btnUse.onClick.AddListener(() =>
        {
            controller.Request_UseGiftCardCOU5(giftCard.GiftCard_ID);
        });
        
        btnGive.onClick.RemoveAllListeners();
        btnGive.onClick.AddListener(() =>
        {
            popupGiveGiftCard.Show(controller, giftCard.GiftCard_ID);
        });
        
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            btnOverlay.gameObject.SetActive(true);
        });

        btnOverlay.onClick.AddListener(() =>
        {
            btnOverlay.gameObject.SetActive(false);
        });
    }
}
