/*
 * A game controller that handles Ping network messages itself by passing the value to the view,
 * and hands every other message type to BaseAppController.
 */
using System;
using UnityEngine;
using AppConfig;
using Broadcast;
using CoreBase.Async;
using CoreBase.UI;

using static AppConfig.ClientConfig;

namespace CoreBase.Controller
{
    public class BaseGameController : BaseAppController
    {
        public BaseGameController(Interface.IView view) : base(view)
        {
        }

        protected override void HandleNetworkMessage(MessageType Type, object Msg)
        {
            switch (Type)
            {
                case MessageType.Ping:
                {
                    // For Ping, Msg must be a boxed float; any other boxed type makes this
                    // unboxing cast throw InvalidCastException.
                    float ping = (float)Msg;
                    View.OnUpdateView("UpdatePing",ping);
                    break;
                }
                default:
                {
                    // Sends the other types to the base handler so the shared app messages are
                    // still processed.
                    base.HandleNetworkMessage(Type, Msg);
                    break;
                }
            }
        }
            

        public enum TableMode
        {
            GAME_PLAY = 0,
            PLAY_VIDEO = 1
        }
    }
}
