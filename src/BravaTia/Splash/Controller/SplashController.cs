/*
 * Runs the splash screen's startup handshake with the game server. StartController opens the
 * Photon-based network once and registers every custom protocol type. When the network reports
 * ready, the controller asks for either the language list (UDT1) or the client configuration
 * (UDT0), depending on whether a language is already saved in PlayerPrefs. The UDT0 reply sets
 * feature flags in AppConfig and stores URLs and the latest version under the HOME DataDispatcher
 * key. Later lost-session events read those stored values back so the view can continue without
 * another request.
 */
using CoreBase.Controller;
using Interface;
using ExitGames.Client.Photon;
using GameProtocol.ACC;
using GameProtocol.ANN;
using GameProtocol.ATH;
using GameProtocol.BAC;
using GameProtocol.BSF;
using GameProtocol.COU;
using GameProtocol.DOG;
using GameProtocol.EVN;
using GameProtocol.FOG;
using GameProtocol.LPG;
using GameProtocol.MBS;
using GameProtocol.MPK;
using GameProtocol.MSG;
using GameProtocol.PAY;
using GameProtocol.RAD;
using GameProtocol.SLF;
using GameProtocol.SLT;
using GameProtocol.SPN;
using GameProtocol.TCC;
using GameProtocol.UDT;
using Listener;
using Network;
using BravaTia.Splash.View;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utilities.Custom;

namespace BravaTia.Splash.Controller
{
    public class SplashController : ScreenController
    {
        /// <summary>
        /// Typed copy of the view passed to the base class, kept so splash-specific callbacks such
        /// as OnConnectedUDT0 and OnLoginSuccess can be called without casting each time.
        /// </summary>
        private SplashScript view;

        public SplashController(IView view) : base(view)
        {
            // Any IView that is not a SplashScript makes this cast throw InvalidCastException, so
            // this controller can only be built for the splash view.
            this.view = (SplashScript)view;
        }

        public override void StartController()
        {
            base.StartController();
            // When a connection already exists, none of the three setup steps runs, so client
            // config init and type registration happen only on a start that finds the network
            // down.
            if (!Network.Network.IsNetworkConnected())
            {
                Debug.LogError("Network StartNetwork");
                Network.Network.StartNetwork();
                AppConfig.ClientConfig.InitClient();
                // Registration comes after StartNetwork and InitClient, so the network is already
                // being started when the custom types are added.
                RegisterCustomObjects();
            }
        }

        public override void StopController()
        {
            base.StopController();
        }

        protected override void HandleNetworkUpdateChange(object Msg)
        {
            // Msg must be a UDT0_Response or this cast throws; on success nothing happens here,
            // and only a non-zero ErrorCode produces an alert.
            UDT0_Response msg = (UDT0_Response)Msg;
            if (msg.ErrorCode != 0)
            {
                view.ShowAlertDialog(msg.ErrorMsg);
            }
        }

        protected override void HandleNetworkDisconnect(object Msg)
        {
            // Defers to the base handler; the splash adds nothing for disconnects, and the death
            // and connecting handlers below do the same.
            base.HandleNetworkDisconnect(Msg);
        }

        protected override void HandleNetworkDeath(object Msg)
        {
            base.HandleNetworkDeath(Msg);
        }

        protected override void HandleNetworkLostSession(object Msg)
        {
            base.HandleNetworkLostSession(Msg);
            Debug.LogError("HandleNetworkLostSession");
            // Only acts once a language has been saved; with an empty LANGUAGE pref the view is
            // not told anything here.
            if(PlayerPrefs.GetString(AppConfig.ClientConfig.PlayerPrefKey.LANGUAGE, string.Empty) != string.Empty)
            {
                // Reads back the values that OnResponse_ConnectedUDT0 stored under HOME; if that
                // reply never arrived, both fall back to the null default and the view receives
                // nulls.
                string latestV = (string)DataDispatcher.Instance().GetExtra(AppConfig.GameConfig.KeyDatadispatcher.HOME, AppConfig.GameConfig.KeyDatadispatcher.LATEST_VERSION, null);
                string bundleU = (string)DataDispatcher.Instance().GetExtra(AppConfig.GameConfig.KeyDatadispatcher.HOME, AppConfig.GameConfig.KeyDatadispatcher.BUNDLE_URL, null);
                view.OnConnectedUDT0(latestV, bundleU);
            }
        }

        protected override void HandleNetworkConnecting(object Msg)
        {
            base.HandleNetworkConnecting(Msg);
        }

        protected override void HandleNetworkReconnected(object Msg)
        {
            base.HandleNetworkReconnected(Msg);
            Debug.LogError("HandleNetworkReconnected");
            // Msg must be an ATH0_Response or this cast throws.
            ATH0_Response response = (ATH0_Response)Msg;
            if (!string.IsNullOrEmpty(response.GameId) && !string.IsNullOrEmpty(AppConfig.ServerConfig.GAMESERVER_HOST))
            {
            }
            else
            {
                // Reached when the reply has an empty GameId or the configured game server host is
                // empty; either condition alone is enough to report login success to the view.
                view.OnLoginSuccess();
            }
        }

        protected override void HandleNetworkReady(object Msg)
        {
            base.HandleNetworkReady(Msg);
            // Chooses the first request of the handshake. Example: on a first launch the LANGUAGE
            // pref is empty, so UDT1 fetches languages; once a language has been stored, the next
            // ready event sends UDT0 instead.
            if (PlayerPrefs.GetString(AppConfig.ClientConfig.PlayerPrefKey.LANGUAGE, string.Empty) == string.Empty)
            {
                RequestLanguagesUDT1();
            }
            else
            {
                RequestConfigsUDT0();
            }
        }

        public void RequestLanguagesUDT1()
        {
            UDT1_Request request = new UDT1_Request();
            // The reply is routed to OnResponse_GetLanguagesUDT1 through this listener rather than
            // through any of the HandleNetwork overrides.
            DataListener delg = new DataListener(OnResponse_GetLanguagesUDT1);
            Network.Network.SendOperation(request, delg);
        }

        /// <summary>
        /// Written as an iterator to fit the DataListener signature; its body does not run until
        /// whatever invokes the listener starts enumerating it.
        /// </summary>
        IEnumerator OnResponse_GetLanguagesUDT1(string CodeRun, Dictionary<byte, object> data)
        {
            UDT1_Response response = new UDT1_Response(data);
            // The whole parsed response goes to the view, which handles the language list itself;
            // this controller saves nothing from it.
            view.OnConnectedUDT1(response);
            yield return null;
        }

        public void RequestConfigsUDT0()
        {
            // Identifies the client to the server using values AppConfig.ClientConfig already
            // holds, so InitClient from StartController is expected to have run first.
            UDT0_Request request = new UDT0_Request()
            {
                Dbtor = AppConfig.ClientConfig.SoftWare.DBTOR,
                DeviceID = AppConfig.ClientConfig.HardWare.IMEI,
                Language = AppConfig.ClientConfig.Language.LANGUAGE_CODE,
                Platform = AppConfig.ClientConfig.HardWare.PLATFORM,
                Version = AppConfig.ClientConfig.SoftWare.VERSION
            };
            DataListener delg = new DataListener(OnResponse_ConnectedUDT0);
            Network.Network.SendOperation(request, delg);
        }

        IEnumerator OnResponse_ConnectedUDT0(string CodeRun, Dictionary<byte, object> data)
        {
            UDT0_Response response = new UDT0_Response(data);
            // On a non-zero ErrorCode the alert is the only effect: flags, HOME extras and the
            // view's OnConnectedUDT0 are all skipped, leaving any earlier stored values unchanged.
            if (response.ErrorCode != 0)
            {
                view.ShowAlertDialog(response.ErrorMsg);
                yield break;
            }
            // Integer flags count as enabled only when they equal exactly 1; for example 0 or 2
            // both give false.
            AppConfig.ClientConfig.UserInfo.IS_ACTIVE_EXCHANGE = response.IsExChange == 1;
            AppConfig.ClientConfig.UserInfo.IS_SHOW_HIS_EXCHANGE = response.IsHisExChange == 1;
            AppConfig.ClientConfig.UserInfo.IS_ACTIVE_EPIC_CARDS = response.IsEpicCard == 1;
            AppConfig.ClientConfig.UserInfo.IS_ACTIVE_AGENCY = response.IsDistributor == 1;
            // The WelvaTo feature is on whenever the server sent any non-empty URL, with no
            // separate flag.
            AppConfig.ClientConfig.UserInfo.IS_ACTIVE_WELVATO = !string.IsNullOrEmpty(response.WelvaToUrl);
            // The purchase list from the reply is assigned directly in place of whatever list was
            // there before.
            AppConfig.ClientConfig.iapProducts = response.GooglePurchase;

            // These extras share the HOME key that HandleNetworkLostSession reads, so a later lost
            // session can return to the view the latest version and bundle URL from this reply.
            DataDispatcher.Instance().SetExtras(AppConfig.GameConfig.KeyDatadispatcher.HOME)
                .PutExtra(AppConfig.GameConfig.KeyDatadispatcher.BUNDLE_URL, response.BundleUrl)
                .PutExtra(AppConfig.GameConfig.KeyDatadispatcher.LATEST_VERSION, response.LatestVersion)
                .PutExtra(AppConfig.GameConfig.KeyDatadispatcher.HOTLINE, response.Hotline)
                .PutExtra(AppConfig.GameConfig.KeyDatadispatcher.POLICY, response.PolicyUrl)
                .PutExtra(AppConfig.GameConfig.KeyDatadispatcher.BRAVATIA_URL, response.WelvaToUrl)
                .PutExtra(AppConfig.GameConfig.KeyDatadispatcher.BRAVATIA_IMG, response.WelvaToImage)
                .PutExtra(AppConfig.GameConfig.KeyDatadispatcher.FANPAGE_URL, response.FanpageUrl);

            // Passes the same latest version and bundle URL that were just stored, matching the
            // call made on a lost session.
            view.OnConnectedUDT0(response.LatestVersion, response.BundleUrl);
            yield return null;
        }

        /// <summary>
        /// Pairs each protocol type with its own RegisterType code and its Serialize and
        /// Desserialize methods so the network layer can encode and decode that type. A new
        /// protocol type carried in messages needs its own line here.
        /// </summary>
        private void RegisterCustomObjects()
        {
            Network.Network.RegisterPhotonObject(typeof(AnnCate), AnnCate.RegisterType, AnnCate.Serialize, AnnCate.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(Announce), Announce.RegisterType, Announce.Serialize, Announce.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(VipDetail), VipDetail.RegisterType, VipDetail.Serialize, VipDetail.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(Distributor), Distributor.RegisterType, Distributor.Serialize, Distributor.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(UserGames), UserGames.RegisterType, UserGames.Serialize, UserGames.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(TelcoDetail), TelcoDetail.RegisterType, TelcoDetail.Serialize, TelcoDetail.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(SmsPackage), SmsPackage.RegisterType, SmsPackage.Serialize, SmsPackage.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(SmsDetail), SmsDetail.RegisterType, SmsDetail.Serialize, SmsDetail.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(Product), Product.RegisterType, Product.Serialize, Product.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(ChatDetail), ChatDetail.RegisterType, ChatDetail.Serialize, ChatDetail.Desserialize);
            // Fully qualified because AppConfig also exposes a GameConfig, and the unqualified
            // name would not clearly mean this protocol type.
            Network.Network.RegisterPhotonObject(typeof(GameProtocol.ATH.GameConfig), GameProtocol.ATH.GameConfig.RegisterType, GameProtocol.ATH.GameConfig.Serialize, GameProtocol.ATH.GameConfig.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(EventDetail), EventDetail.RegisterType, EventDetail.Serialize, EventDetail.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(CashoutHistory), CashoutHistory.RegisterType, CashoutHistory.Serialize, CashoutHistory.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(ItemCashout), ItemCashout.RegisterType, ItemCashout.Serialize, ItemCashout.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(GiftCard), GiftCard.RegisterType, GiftCard.Serialize, GiftCard.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(WinLine), WinLine.RegisterType, WinLine.Serialize, WinLine.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(Slot3History), Slot3History.RegisterType, Slot3History.Serialize, Slot3History.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(TopGame), TopGame.RegisterType, TopGame.Serialize, TopGame.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(SLT_Player), SLT_Player.RegisterType, SLT_Player.Serialize, SLT_Player.Desserialize);
            // Player and Segment exist in more than one imported protocol namespace, so the DOG
            // versions are named in full here.
            Network.Network.RegisterPhotonObject(typeof(GameProtocol.DOG.Player), GameProtocol.DOG.Player.RegisterType, GameProtocol.DOG.Player.Serialize, GameProtocol.DOG.Player.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(GameProtocol.DOG.Segment), GameProtocol.DOG.Segment.RegisterType, GameProtocol.DOG.Segment.Serialize, GameProtocol.DOG.Segment.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(DogRacing), DogRacing.RegisterType, DogRacing.Serialize, DogRacing.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(DogRacingHistory), DogRacingHistory.RegisterType, DogRacingHistory.Serialize, DogRacingHistory.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(DogRacingHistoryByUser), DogRacingHistoryByUser.RegisterType, DogRacingHistoryByUser.Serialize, DogRacingHistoryByUser.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(PokerHistory), PokerHistory.RegisterType, PokerHistory.Serialize, PokerHistory.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(BigSmallHistory), BigSmallHistory.RegisterType, BigSmallHistory.Serialize, BigSmallHistory.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(Slot5WinLine), Slot5WinLine.RegisterType, Slot5WinLine.Serialize, Slot5WinLine.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(Slot5History), Slot5History.RegisterType, Slot5History.Serialize, Slot5History.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(Popup), Popup.RegisterType, Popup.Serialize, Popup.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(PlayerWinLose), PlayerWinLose.RegisterType, PlayerWinLose.Serialize, PlayerWinLose.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(PayCash), PayCash.RegisterType, PayCash.Serialize, PayCash.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(SlotPayCash), SlotPayCash.RegisterType, SlotPayCash.Serialize, SlotPayCash.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(SpinItem), SpinItem.RegisterType, SpinItem.Serialize, SpinItem.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(BSFHistory), BSFHistory.RegisterType, BSFHistory.Serialize, BSFHistory.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(BSFHistoryByUser), BSFHistoryByUser.RegisterType, BSFHistoryByUser.Serialize, BSFHistoryByUser.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(GiveCashHistory), GiveCashHistory.RegisterType, GiveCashHistory.Serialize, GiveCashHistory.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(WhoTrusts), WhoTrusts.RegisterType, WhoTrusts.Serialize, WhoTrusts.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(ChargingHistory), ChargingHistory.RegisterType, ChargingHistory.Serialize, ChargingHistory.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(SLF_Player), SLF_Player.RegisterType, SLF_Player.Serialize, SLF_Player.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(TCCPayCash), TCCPayCash.RegisterType, TCCPayCash.Serialize, TCCPayCash.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(TCCPlayer), TCCPlayer.RegisterType, TCCPlayer.Serialize, TCCPlayer.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(TCCPlayerWinLose), TCCPlayerWinLose.RegisterType, TCCPlayerWinLose.Serialize, TCCPlayerWinLose.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(TCCSlotPayCash), TCCSlotPayCash.RegisterType, TCCSlotPayCash.Serialize, TCCSlotPayCash.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(TCCHistoryByUser), TCCHistoryByUser.RegisterType, TCCHistoryByUser.Serialize, TCCHistoryByUser.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(TCCHistory), TCCHistory.RegisterType, TCCHistory.Serialize, TCCHistory.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(DogPlayer), DogPlayer.RegisterType, DogPlayer.Serialize, DogPlayer.Desserialize);
            // This is the RAD Segment, a different type from the DOG Segment registered above;
            // both are registered, each with its own RegisterType.
            Network.Network.RegisterPhotonObject(typeof(GameProtocol.RAD.Segment), GameProtocol.RAD.Segment.RegisterType, GameProtocol.RAD.Segment.Serialize, GameProtocol.RAD.Segment.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(RacingDog), RacingDog.RegisterType, RacingDog.Serialize, RacingDog.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(RacingDogHistory), RacingDogHistory.RegisterType, RacingDogHistory.Serialize, RacingDogHistory.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(RacingDogHistoryByUser), RacingDogHistoryByUser.RegisterType, RacingDogHistoryByUser.Serialize, RacingDogHistoryByUser.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(LPGHistory), LPGHistory.RegisterType, LPGHistory.Serialize, LPGHistory.Desserialize);
            Network.Network.RegisterPhotonObject(typeof(LPGGlory), LPGGlory.RegisterType, LPGGlory.Serialize, LPGGlory.Desserialize);
            // The last registration; all of these calls run in one pass inside StartController's
            // not-connected branch.
            Network.Network.RegisterPhotonObject(typeof(LPG_Player), LPG_Player.RegisterType, LPG_Player.Serialize, LPG_Player.Desserialize);
        }
    }
}
