/*
 * Lists the player's gift cards and handles the replies for listing, giving and using them. Init
 * must run first, since it prepares the pool and stores the controller each row is bound to. A
 * list reply reuses pooled rows, one per card. Give and use replies show the response message,
 * with a successful give closing the popup and a successful use updating the cached balance.
 */
using UnityEngine;
using epic.common;
using GameProtocol.COU;
using BrareVo.Home.ChargingBox;

public class ExchangeMyCardsView : MonoBehaviour
{
    [SerializeField] private ObjectPool objectPool;
    [SerializeField] private ExchangePopupGiveGiftCard popupGiveGiftCard;

    private ChargingBoxController controller;
    
    public void Init(ChargingBoxController controller)
    {
        objectPool.Init();
        
        this.controller = controller;
    }

    public void Reset()
    {
        objectPool.Reset();
    }
    public void OnResponse_GetListMyCard(COU4_Response response)
    {
        // On error the current rows stay as they were and nothing is shown.
        if (response.ErrorCode != 0)
            return;
        
        // Returning every row to the pool first keeps the list equal to the latest reply.
        objectPool.Reset();
        foreach (var giftCard in response.MyCards)
        {
            var element = objectPool.Get();
            element.GetComponent<ExchangeItemMyCard>().SetData(controller, popupGiveGiftCard, giftCard);
        }
    }

    public void OnResponse_GiveGiftCards(COU6_Response response)
    {
        if (response.ErrorCode != 0)
        {
            AlertDialog.Create(response.ErrorMsg).Show(epic.common.PopupViewScript.Effect.NORMAL);
            return;
        }
        popupGiveGiftCard.Dismiss();
        
        AlertDialog.Create(response.ErrorMsg).Show(epic.common.PopupViewScript.Effect.NORMAL);
    }

    public void OnResponse_UseGiftCards(COU5_Response response)
    {
        if (response.ErrorCode != 0)
        {
            AlertDialog.Create(response.ErrorMsg).Show(epic.common.PopupViewScript.Effect.NORMAL);
            return;
        }

        // Broadcasting CashChanged lets other views pick up the new balance; the card list itself
        // is not refreshed here.
        AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.UserCash;
        Broadcast.BroadcastReceiver.Instance.BroadcastMessage(Broadcast.MessageCode.APP,
            Broadcast.MessageType.CashChanged, null);
        AlertDialog.Create(response.ErrorMsg).Show(epic.common.PopupViewScript.Effect.NORMAL);
    }
}
