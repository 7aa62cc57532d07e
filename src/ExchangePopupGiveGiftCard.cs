/*
 * Popup that takes a recipient id and asks the controller to give the selected gift card to that
 * user. Show stores the card id and the controller, the input is cleared on each show, and the
 * Give button rejects an id of zero before sending.
 */
using UnityEngine;
using UnityEngine.UI;
using Interface;
using epic.common;
using BrareVo.Home.ChargingBox;

public class ExchangePopupGiveGiftCard : PopupViewScript
{
    [Header("Container")]
    [SerializeField] private InputField inputUserId;
    [SerializeField] private Button btnGive;

    private long giftcardID;
    
    ChargingBoxController controller;
    
    /// <summary>
    /// Returning null leaves the popup without a controller of its own; the ChargingBoxController
    /// passed to Show is used instead.
    /// </summary>
    protected override IController CreateController()
    {
        return null;
    }

    protected override void InitGameScriptInAwake()
    {
        base.InitGameScriptInAwake();

        btnGive.onClick.AddListener(BtnGiveClicked);
    }

    public void Show(ChargingBoxController controller, long giftcardID)
    {
        base.Show(PopupViewScript.Effect.NORMAL);
        this.giftcardID = giftcardID;
        this.controller = controller;
    }

    public override void OnStartShow()
    {
        base.OnStartShow();
        inputUserId.text = string.Empty;
    }

    private void BtnGiveClicked()
    {
        // Any text that StringToLong turns into 0 is refused with an alert.
        long giveId = epic.common.Utils.StringToLong(inputUserId.text);

        if (giveId == 0)
        {
            AlertDialog.Create("ID người nhận không hợp lệ.").Show(epic.common.PopupViewScript.Effect.NORMAL);
            return;
        }

        controller.Request_GiveGiftCardCOU6(giftcardID, giveId);
    }
}
