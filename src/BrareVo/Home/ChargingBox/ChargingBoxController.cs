/*
 * Drives a popup for buying and exchanging in-game currency. Each request method builds a protocol
 * request from a loosely typed params array, sends it through Network.Network.SendOperation, and
 * names a matching OnResponse coroutine as its listener. The response coroutines check ErrorCode,
 * write new balances into AppConfig.ClientConfig.UserInfo, broadcast CashChanged, and push results
 * to the view, either by string keys or by direct calls on the typed view. List requests first
 * look in per-instance cache fields and answer from them without a network call when a non-empty
 * array is held. Two fields, cacheTypeGetCate and cacheIapMethod, are written by a request and
 * read later by its response, so the order of requests decides where a reply goes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Broadcast;
using CoreBase.Controller;
using Facebook.Unity;
using GameProtocol.ACC;
using GameProtocol.ATH;
using GameProtocol.COU;
using GameProtocol.IM;
using GameProtocol.LOB;
using GameProtocol.LOG;
using GameProtocol.PAY;
using GameProtocol.TOP;
using Network;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace BrareVo.Home.ChargingBox
{
	public class ChargingBoxController : PopupController
	{
        /// <summary>
        /// Values are byte-sized and travel as bytes: callers box them into param and the PAY0
        /// request sends them in its Type field, so changing a number changes what the server
        /// receives.
        /// </summary>
        public enum ChargingType : byte
        {
            CHARGING_PAYMENT = 0,
            EXCHANGE = 1,
            EXCHANGE_CG = 2,
            /// <summary>
            /// EPIC_CARDS is never sent to the server as is; Request_GetCateChargingPAY0 maps it to
            /// EXCHANGE before sending.
            /// </summary>
            EPIC_CARDS = 3,
        }

        #region API

        /// <summary>
        /// The cast throws InvalidCastException for any other IView; the typed reference is what
        /// handlers use for direct calls such as view._payment and view._myCardView.
        /// </summary>
        public ChargingBoxController(Interface.IView view) : base(view)
        {
            this.view = (ChargingBoxViewScript) view;
        }

        /// <summary>
        /// Runs the base start first, then wraps every method below that takes params object[] in
        /// DlgHandleUIEvent. The public COU4 to COU6 methods take typed arguments and are not in
        /// this list.
        /// </summary>
        public override void StartController()
        {
            base.StartController();
            RegisterEventHandler(new DlgHandleUIEvent(ClearControllerData));
            RegisterEventHandler(new DlgHandleUIEvent(Request_GetCaptchaATH6));
            RegisterEventHandler(new DlgHandleUIEvent(Request_GiveCashACC5));
            RegisterEventHandler(new DlgHandleUIEvent(Request_GetOtpACC6));
            RegisterEventHandler(new DlgHandleUIEvent(Request_GetListAgencyACC8));

            RegisterEventHandler(new DlgHandleUIEvent(Request_ChargingGiftcodeACC9));
            RegisterEventHandler(new DlgHandleUIEvent(Request_GetCateChargingPAY0));
            RegisterEventHandler(new DlgHandleUIEvent(Request_GetListIAPPackagePAY1));
            RegisterEventHandler(new DlgHandleUIEvent(Request_ChargingCardTelcomPAY2));
            RegisterEventHandler(new DlgHandleUIEvent(Request_ChargingCardSilverMoneyACC7));

            RegisterEventHandler(new DlgHandleUIEvent(Request_AppleBillingPAY3));
            RegisterEventHandler(new DlgHandleUIEvent(Request_GoogleBillingPAY4));
            RegisterEventHandler(new DlgHandleUIEvent(Request_GetListTelcomPAY5));
            RegisterEventHandler(new DlgHandleUIEvent(Request_GetListSMSPackagePAY6));

            RegisterEventHandler(new DlgHandleUIEvent(Request_GetListExchangeItemCOU0));
            RegisterEventHandler(new DlgHandleUIEvent(Request_ExchangeCashoutCOU1));
            RegisterEventHandler(new DlgHandleUIEvent(Request_ExchangeGiftCodeCOU3));
        }

        public override void StopController()
        {
            base.StopController();
        }

        #endregion


        #region HANDLE EVENT

        /// <summary>
        /// Set by PAY0 and PAY5 requests and read by their response handlers to pick which cache
        /// and view key get the reply. A second request of either kind sent before the first reply
        /// arrives changes where that first reply is routed.
        /// </summary>
        private ChargingType cacheTypeGetCate;

        /// <summary>
        /// Each cache is filled by a successful response and reused only when non-null with Length
        /// greater than zero. An empty reply is therefore never served from cache, and the next
        /// request goes back to the server.
        /// </summary>
        private Distributor[] cacheListAgency;
        private SmsPackage[] cacheSmsPackages;
        private SmsDetail[] cacheSmsDetail;
        private ItemCashout[] cacheListExchangeItems;
        private Product[] cacheListIapProducts;

        /// <summary>
        /// Category lists for PAY0, one slot per ChargingType that uses a cache: payment, exchange
        /// and epic cards.
        /// </summary>
        private byte[] cacheCateChargingPayment = null;
        private byte[] cacheCateExchange = null;
        private byte[] cacheCateEpicCards = null;
        /// <summary>
        /// Written by PAY1 requests and read by the PAY1 response to choose between the Google and
        /// Apple view keys.
        /// </summary>
        private ChargingBoxViewScript.PayDefine cacheIapMethod = ChargingBoxViewScript.PayDefine.GOOGLE;

        /// <summary>
        /// Typed copy of the base view, set once in the constructor.
        /// </summary>
        private ChargingBoxViewScript view;

        #region Controller event

        //Clear data
        private void ClearControllerData(params object[] param)
        {
            // Resets both routing fields to the same defaults as their initializers. Nulling the
            // caches forces the next list request of each kind to go to the server.
            cacheTypeGetCate = ChargingType.CHARGING_PAYMENT;
            cacheIapMethod = ChargingBoxViewScript.PayDefine.GOOGLE;

            cacheListAgency = null;
            cacheSmsPackages = null;
            cacheSmsDetail = null;
            cacheListExchangeItems = null;
            cacheListIapProducts = null;
            cacheCateChargingPayment = null;
            cacheCateExchange = null;
        }

        #endregion

        #region ATH - Captcha

        /// <summary>
        /// Takes no params; the captcha URL comes back in OnResponse_GetCaptchaATH6 and is shown
        /// through the Payment_ShowCaptchaImage key.
        /// </summary>
        private void Request_GetCaptchaATH6(params object[] param)
        {
            var lis = new Listener.DataListener(OnResponse_GetCaptchaATH6);
            var req = new ATH6_Request();
            Network.Network.SendOperation(req, lis);
        }

        #endregion

        #region ACC

        /// <summary>
        /// The param order is UserId (long), Cash (long), Note (string), OTP (int). Entries are
        /// unboxed, so a boxed int passed where a long is expected throws InvalidCastException.
        /// </summary>
        private void Request_GiveCashACC5(params object[] param)
        {
            var lis = new Listener.DataListener(OnResponse_GiveCashACC5);
            var req = new ACC5_Request
            {
                UserId = (long)param[0],
                Cash = (long)param[1],
                Note = (string)param[2],
                OTP = (int)param[3],
            };
            Network.Network.SendOperation(req, lis);
        }

        /// <summary>
        /// param[0] is a phone number string. The reply may carry an updated cash balance or ask
        /// for the phone to be updated; see OnResponse_GetOtpACC6.
        /// </summary>
        private void Request_GetOtpACC6(params object[] param)
        {
            var lis = new Listener.DataListener(OnResponse_GetOtpACC6);
            var req = new ACC6_Request
            {
                PhoneNumber = (string) param[0],
            };
            Network.Network.SendOperation(req, lis);
        }

        private void Request_GetListAgencyACC8(params object[] param)
        {
            // Serves the cached distributor array straight to the view when it is non-empty.
            // Otherwise it asks the server, and the response fills the cache.
            if (cacheListAgency != null && cacheListAgency.Length > 0)
                View.OnUpdateView("Agency_ShowListAgency", cacheListAgency);
            else
            {
                var lis = new Listener.DataListener(OnResponse_GetListAgencyACC8);
                var req = new ACC8_Request();
                Network.Network.SendOperation(req, lis);
            }
        }

        /// <summary>
        /// The param order is GiftCode, then Captcha, both strings.
        /// </summary>
        private void Request_ChargingGiftcodeACC9(params object[] param)
        {
            var lis = new Listener.DataListener(OnResponse_ChargingGiftcodeACC9);
            var req = new ACC9_Request
            {
                GiftCode = (string) param[0],
                Captcha = (string) param[1],
            };
            Network.Network.SendOperation(req, lis);
        }

        #endregion

        #region PAY

        private void Request_GetCateChargingPAY0(params object[] param)
        {
            // The type is stored before any branch so OnResponse_GetCateChargingPAY0 can route the
            // reply. param[0] must be a boxed byte, because unboxing a boxed int to byte throws.
            cacheTypeGetCate = (ChargingType) (byte) param[0];
            // Cast to byte and compared with 0, which is CHARGING_PAYMENT.
            if ((byte) cacheTypeGetCate == 0 && cacheCateChargingPayment != null && cacheCateChargingPayment.Length > 0)
                View.OnUpdateView("Payment_ShowListCate", cacheCateChargingPayment);
            else if (cacheTypeGetCate == ChargingType.EXCHANGE && cacheCateExchange != null && cacheCateExchange.Length > 0)
                View.OnUpdateView("Exchange_ShowListCate", cacheCateExchange);
            else if(cacheTypeGetCate == ChargingType.EPIC_CARDS && cacheCateEpicCards != null && cacheCateEpicCards.Length > 0)
                View.OnUpdateView("EpicCards_ShowListCate", cacheCateEpicCards);
            else
            {
                var lis = new Listener.DataListener(OnResponse_GetCateChargingPAY0);
                var req = new PAY0_Request
                {
                    Type = (byte) param[0] == (byte)ChargingType.EPIC_CARDS ? (byte)ChargingType.EXCHANGE : (byte) param[0],
                };
                Network.Network.SendOperation(req, lis);
            }
        }

        private void Request_GetListIAPPackagePAY1(params object[] param)
        {
            // Recorded before the cache check because the response handler reads only this field
            // to pick its key. param[0] must be a boxed PayDefine value.
            cacheIapMethod = (ChargingBoxViewScript.PayDefine)param[0];
            // When products are cached and the method is neither GOOGLE nor APPLE, nothing is
            // shown and no request is sent.
            if (cacheListIapProducts != null && cacheListIapProducts.Length > 0)
            {
                if(cacheIapMethod == ChargingBoxViewScript.PayDefine.GOOGLE)
                    View.OnUpdateView("Payment_ShowListIapGoogle", cacheListIapProducts);
                else if(cacheIapMethod == ChargingBoxViewScript.PayDefine.APPLE)
                    View.OnUpdateView("Payment_ShowListIapApple", cacheListIapProducts);
            }
            else
            {
                var lis = new Listener.DataListener(OnResponse_GetListIAPPackagePAY1);
                var req = new PAY1_Request
                {
                    Type = (byte)cacheIapMethod
                };
                Network.Network.SendOperation(req, lis);
            }
        }

        /// <summary>
        /// The param order is Telco, CardNumber and Seri as strings, then Cash as a boxed int.
        /// </summary>
        private void Request_ChargingCardTelcomPAY2(params object[] param)
        {
            var lis = new Listener.DataListener(OnResponse_ChargingCardTelcomPAY2);
            var req = new PAY2_Request
            {
                Telco = (string) param[0],
                CardNumber = (string) param[1],
                Seri = (string) param[2],
                Cash = (int) param[3],
            };
            Network.Network.SendOperation(req, lis);
        }

        /// <summary>
        /// param[0] is a boxed long amount; the reply updates both the gold and silver balances.
        /// </summary>
        private void Request_ChargingCardSilverMoneyACC7(params object[] param)
        {
            var lis = new Listener.DataListener(OnResponse_ChargingCardSilverMoneyACC7);
            var req = new ACC7_Request
            {
                Cash = (long) param[0]
            };
            Network.Network.SendOperation(req, lis);
        }

        private void Request_AppleBillingPAY3(params object[] param)
        {
            var lis = new Listener.DataListener(OnResponse_AppleBillingPAY3);
            // Product, transaction and receipt strings come from param in that order. Quantity is
            // fixed at 1 and PurchaseDate is sent empty.
            var req = new PAY3_Request
            {
                ProductId = (string) param[0],
                TransactionId = (string) param[1],
                ReceiptData = (string) param[2],
                Quantity = 1,
                PurchaseDate = string.Empty,
            };
            Network.Network.SendOperation(req, lis);
        }

        private void Request_GoogleBillingPAY4(params object[] param)
        {
            var lis = new Listener.DataListener(OnResponse_GoogleBillingPAY4);
            // param[0] is the signed purchase data and param[1] its signature, both passed on
            // unchanged.
            var req = new PAY4_Request
            {
                SignedData = (string) param[0],
                Signature = (string) param[1],
            };
            Network.Network.SendOperation(req, lis);
        }

        private void Request_GetListTelcomPAY5(params object[] param)
        {
            // Writes the same shared field as PAY0, so the PAY5 reply is routed by the type given
            // here: 0 for charging, 1 for exchange, 2 for gift-code exchange.
            cacheTypeGetCate = (ChargingType)(byte)param[0];

            var lis = new Listener.DataListener(OnResponse_GetListTelcomPAY5);
            var req = new PAY5_Request();
            Network.Network.SendOperation(req, lis);
        }

        private void Request_GetListSMSPackagePAY6(params object[] param)
        {
            // Packages and details must both be cached and non-empty to skip the network. If
            // either is missing, both are fetched again.
            if (cacheSmsPackages != null && cacheSmsPackages.Length > 0 && cacheSmsDetail != null && cacheSmsDetail.Length > 0)
                View.OnUpdateView("Sms_ShowListPackages", cacheSmsPackages, cacheSmsDetail);
            else
            {
                var lis = new Listener.DataListener(OnResponse_GetListSMSPackagePAY6);
                var req = new PAY6_Request();
                Network.Network.SendOperation(req, lis);
            }
        }

        #endregion

        #region COU

        private void Request_GetListExchangeItemCOU0(params object[] param)
        {
            // Same cache rule as the other lists: a non-empty cached array is shown directly,
            // otherwise the COU0 reply fills it.
            if (cacheListExchangeItems != null && cacheListExchangeItems.Length > 0)
                View.OnUpdateView("Exchange_ShowListExchangeItems", cacheListExchangeItems);
            else
            {
                var lis = new Listener.DataListener(OnResponse_GetListExchangeItemCOU0);
                var req = new COU0_Request();
                Network.Network.SendOperation(req, lis);
            }
        }

        private void Request_ExchangeCashoutCOU1(params object[] param)
        {
            var lis = new Listener.DataListener(OnResponse_ExchangeCashoutCOU1);
            // The param order is ItemId (string), Telco (string), Cash (boxed int).
            var req = new COU1_Request
            {
                ItemId = (string) param[0],
                Telco = (string) param[1],
                Cash = (int) param[2],
            };
            Network.Network.SendOperation(req, lis);
        }

        private void Request_ExchangeGiftCodeCOU3(params object[] param)
        {
            var lis = new Listener.DataListener(OnResponse_ExchangeGiftCodeCOU3);
            // param[0] is a boxed long amount.
            var req = new COU3_Request()
            {
                Cash = (long)param[0],
            };
            Network.Network.SendOperation(req, lis);
        }
        #endregion
        #endregion

        #region OnResponse

        #region ATH

        /// <summary>
        /// Handlers are iterators whose work all runs before the first yield, so a single step of
        /// the enumerator does everything. ErrorCode 0 means success; any other value shows
        /// ErrorMsg.
        /// </summary>
        private IEnumerator OnResponse_GetCaptchaATH6(string coderun, Dictionary<byte, object> data)
        {
            var response = new ATH6_Response(data);
            if (response.ErrorCode != 0)
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            else
                View.OnUpdateView("Payment_ShowCaptchaImage", response.Url);
            yield return null;
        }

        #endregion

        #region ACC

        private IEnumerator OnResponse_GiveCashACC5(string coderun, Dictionary<byte, object> data)
        {
            var response = new ACC5_Response(data);
            if (response.ErrorCode != 0)
            {
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            }
            else
            {
                // Order is store, broadcast, then view. The new balance is written before
                // CashChanged goes out, so anything reacting to the broadcast reads the updated
                // UserInfo.
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
                View.OnUpdateView("Payment_UpdateCashAfterCharging", response.Cash, response.ErrorMsg);
            }
            yield break;
        }

        private IEnumerator OnResponse_GetOtpACC6(string coderun, Dictionary<byte, object> data)
        {
            var response = new ACC6_Response(data);
            // ErrorCode 2 gets its own view key carrying ErrorMsg. Code 0 applies the returned
            // cash like a completed charge, and any other code is shown as a plain error.
            if (response.ErrorCode == 2)
            {
                View.OnUpdateView("ShowMessageAndUpdatePhone", response.ErrorMsg);
            }
            else if (response.ErrorCode == 0)
            {
                Debug.Log("response.Cash: " + response.Cash);
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
                View.OnUpdateView("Payment_UpdateCashAfterCharging", response.Cash, response.ErrorMsg);
            }
            else
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            yield return null;
        }

        private IEnumerator OnResponse_GetListAgencyACC8(string coderun, Dictionary<byte, object> data)
        {
            // No ErrorCode check here: whatever Distributors holds is cached and shown. A null or
            // empty array leaves the cache unused, so the next call asks the server again.
            var response = new ACC8_Response(data);
            cacheListAgency = response.Distributors;
            View.OnUpdateView("Agency_ShowListAgency", response.Distributors);
            yield return null;
        }

        private IEnumerator OnResponse_ChargingGiftcodeACC9(string coderun, Dictionary<byte, object> data)
        {
            var response = new ACC9_Response(data);

            if (response.ErrorCode != 0)
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            else
            {
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                View.OnUpdateView("Payment_UpdateCashAfterCharging", response.Cash, response.ErrorMsg);
            }
            yield return null;
        }

        #endregion

        #region PAY

        private IEnumerator OnResponse_GetCateChargingPAY0(string coderun, Dictionary<byte, object> data)
        {
            var response = new PAY0_Response(data);
            if (response.ErrorCode != 0)
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            else
            {
                // Routing depends on cacheTypeGetCate at the time the reply arrives, not on the
                // type the request was sent with. For an EPIC_CARDS request, the EXCHANGE list
                // returned by the server is stored under epic cards.
                if ((byte)cacheTypeGetCate == 0)
                {
                    cacheCateChargingPayment = response.Cates;
                    View.OnUpdateView("Payment_ShowListCate", cacheCateChargingPayment);
                }
                else if (cacheTypeGetCate == ChargingType.EXCHANGE)
                {
                    cacheCateExchange = response.Cates;
                    View.OnUpdateView("Exchange_ShowListCate", cacheCateExchange);
                }
                else if (cacheTypeGetCate == ChargingType.EPIC_CARDS)
                {
                    cacheCateEpicCards = response.Cates;
                    View.OnUpdateView("EpicCards_ShowListCate", cacheCateEpicCards);
                }
            }
            yield return null;
        }

        private IEnumerator OnResponse_GetListIAPPackagePAY1(string coderun, Dictionary<byte, object> data)
        {
            var response = new PAY1_Response(data);
            if (response.ErrorCode != 0)
            {
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            }
            else
            {
                // Cached whatever the method, then shown under the key for the method recorded by
                // the most recent PAY1 request.
                cacheListIapProducts = response.Products;
                if (cacheIapMethod == ChargingBoxViewScript.PayDefine.GOOGLE)
                    View.OnUpdateView("Payment_ShowListIapGoogle", cacheListIapProducts);
                else if (cacheIapMethod == ChargingBoxViewScript.PayDefine.APPLE)
                    View.OnUpdateView("Payment_ShowListIapApple", cacheListIapProducts);
            }
            yield break;
        }

        private IEnumerator OnResponse_ChargingCardTelcomPAY2(string coderun, Dictionary<byte, object> data)
        {
            var response = new PAY2_Response(data);
            if (response.ErrorCode != 0)
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            else
            {
                // A negative Cash leaves the balance and VIP fields untouched, but the form reset
                // and view update below still run with that value.
                if (response.Cash >= 0)
                {
                    // VIP point and VIP level are written together with gold, before the
                    // broadcast, so listeners see all three updated.
                    AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                    AppConfig.ClientConfig.UserInfo.VIP_POINT = response.VipPoint;
                    AppConfig.ClientConfig.UserInfo.VIP = response.VipId;
                    BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
                }
                // The charging form is reset through the typed view before the string-keyed
                // balance update.
                view._payment.ResetFormCharging();
                
                View.OnUpdateView("Payment_UpdateCashAfterCharging", response.Cash, response.Msg);
            }
            yield return null;
        }

        private IEnumerator OnResponse_ChargingCardSilverMoneyACC7(string coderun, Dictionary<byte, object> data)
        {
            var response = new ACC7_Response(data);
            if (response.ErrorCode != 0)
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            else
            {
                // Gold and silver are both written before the broadcast.
                AppConfig.ClientConfig.UserInfo.CASH_GOLD  = response.Cash;
                AppConfig.ClientConfig.UserInfo.CASH_SILVER = response.CashSilver;
                BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);

                View.OnUpdateView("Payment_UpdateCashAfterCharging", response.Cash, response.ErrorMsg);
                // A second key after the balance update clears the silver charging form.
                View.OnUpdateView("PaymentSilver_ClearFormAfterCharging");
            }
            yield return null;
        }

        private IEnumerator OnResponse_AppleBillingPAY3(string coderun, Dictionary<byte, object> data)
        {
        	// Sent before the response is parsed, so the view hears that billing finished whether
        	// or not the server accepted the purchase.
        	View.OnUpdateView("BillingResponseHandler");
            var response = new PAY3_Response(data);
            if (response.ErrorCode != 0)
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            else
            {
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
                View.OnUpdateView("Payment_UpdateCashAfterCharging", response.Cash, response.Msg);
            }
            yield return null;
        }

        private IEnumerator OnResponse_GoogleBillingPAY4(string coderun, Dictionary<byte, object> data)
        {
            // Same order as the Apple handler: the view is told billing finished first, then
            // success or error is shown.
            View.OnUpdateView("BillingResponseHandler");
            var response = new PAY4_Response(data);
            if (response.ErrorCode != 0)
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            else
            {
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
                View.OnUpdateView("Payment_UpdateCashAfterCharging", response.Cash, response.Msg);
            }
            yield return null;
        }

        private IEnumerator OnResponse_GetListTelcomPAY5(string coderun, Dictionary<byte, object> data)
        {
            var response = new PAY5_Response(data);
            if (response.ErrorCode != 0)
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            else
            {
                // Calls typed view methods directly. Each branch reads different fields of the
                // same response: charging details, cashout telco details, or gift-code exchange
                // rates. EPIC_CARDS matches no branch, so nothing is shown for it.
                if ((byte)cacheTypeGetCate == 0)
                {
                    view.Payment_ShowListChargingTelcom(response.CharingDetails, response.KindOfCharging, response.RateCharing);
                }
                else if (cacheTypeGetCate == ChargingType.EXCHANGE)
                {
                    view.Exchange_ShowListExchangeTelcom(response.TelcoDetails, response.KindOfCashout, response.RateCashout);


                }
                else if (cacheTypeGetCate == ChargingType.EXCHANGE_CG)
                {
                    view.Exchange_ShowListExChangeGC(response.KindOfExChangeGC, response.RateExChangeGC);
                }
            }
            yield return null;
        }

        private IEnumerator OnResponse_GetListSMSPackagePAY6(string coderun, Dictionary<byte, object> data)
        {
            var response = new PAY6_Response(data);
            if (response.ErrorCode != 0)
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            else
            {
                // Both arrays are cached together, matching the paired check in the request.
                cacheSmsPackages = response.SmsPackages;
                cacheSmsDetail = response.Sms;
                View.OnUpdateView("Sms_ShowListPackages", response.SmsPackages, cacheSmsDetail);
            }
            yield break;
        }

        #endregion

        #region COU

        private IEnumerator OnResponse_GetListExchangeItemCOU0(string coderun, Dictionary<byte, object> data)
        {
            var response = new COU0_Response(data);
            if (response.ErrorCode != 0)
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            else
            {
                // The reply is cached so later calls skip the network while the list is non-empty.
                cacheListExchangeItems = response.Items;
                View.OnUpdateView("Exchange_ShowListExchangeItems", response.Items);
            }
            yield return null;
        }

        private IEnumerator OnResponse_ExchangeCashoutCOU1(string coderun, Dictionary<byte, object> data)
        {
            var response = new COU1_Response(data);
            if (response.ErrorCode != 0)
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            else
            {
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
                View.OnUpdateView("Payment_UpdateCashAfterCharging", response.Cash, response.ErrorMsg);
            }
            yield return null;
        }
        private IEnumerator OnResponse_ExchangeGiftCodeCOU3(string coderun, Dictionary<byte, object> data)
        {
            var response = new COU1_Response(data);
            if (response.ErrorCode != 0)
                View.OnUpdateView("ShowErrorDialog", response.ErrorMsg);
            else
            {
                AppConfig.ClientConfig.UserInfo.CASH_GOLD = response.Cash;
                BroadcastReceiver.Instance.BroadcastMessage(MessageCode.APP, MessageType.CashChanged, null);
                View.OnUpdateView("Payment_UpdateCashAfterCharging", response.Cash, response.ErrorMsg);
            }
            yield return null;
        }

        /// <summary>
        /// Public and takes no params. The reply goes straight to the card view without an
        /// ErrorCode check in this class.
        /// </summary>
        public void Request_GetListMyCardCOU4()
        {
            var lis = new Listener.DataListener(OnResponse_COU4);
            var req = new COU4_Request();
            Network.Network.SendOperation(req, lis);
        }
        IEnumerator OnResponse_COU4(string coderun, Dictionary<byte, object> data)
        {
            // The whole parsed response, error or not, is handed to the card view.
            view._myCardView.OnResponse_GetListMyCard(new COU4_Response(data));
            yield return null;
        }

        /// <summary>
        /// Takes a typed card id rather than a params array.
        /// </summary>
        public void Request_UseGiftCardCOU5(long giftCardId)
        {
            var lis = new Listener.DataListener(OnResponse_COU5);
            var req = new COU5_Request()
            {
                GiftCardID = giftCardId
            };
            Network.Network.SendOperation(req, lis);
        }
        IEnumerator OnResponse_COU5(string coderun, Dictionary<byte, object> data)
        {
            COU5_Response response = new COU5_Response(data);
            // The card view gets the result first. On success the card list is requested again so
            // it reflects the used card.
            view._myCardView.OnResponse_UseGiftCards(response);
            if(response.ErrorCode == 0)
            {
                Request_GetListMyCardCOU4();
            }
            yield return null;
        }

        /// <summary>
        /// Sends the card id together with the id of the receiving user.
        /// </summary>
        public void Request_GiveGiftCardCOU6(long giftCardId, long receiveID)
        {
            var lis = new Listener.DataListener(OnResponse_COU6);
            var req = new COU6_Request()
            {
                GiftCardID = giftCardId,
                ReceiveID = receiveID
            };
            Network.Network.SendOperation(req, lis);
        }

        IEnumerator OnResponse_COU6(string coderun, Dictionary<byte, object> data)
        {
            COU6_Response response = new COU6_Response(data);
            // Same pattern as using a card: the card view handles the result, and a success
            // triggers a fresh COU4 list request.
            view._myCardView.OnResponse_GiveGiftCards(response);
            if (response.ErrorCode == 0)
            {
                Request_GetListMyCardCOU4();
            }
            yield return null;
        }
        #endregion

        #endregion
    }
}
