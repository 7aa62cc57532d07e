/*
 * A screen script base whose GotoLoginScreen is tagged by attribute as a push-event handler,
 * though its body ignores the parameters.
 */
using AppConfig;

using Broadcast;
using CoreBase.Controller;
using CoreBase.UI;


using UnityEngine;

using static AppConfig.ClientConfig;

namespace CoreBase
{
    public class BaseAppScript : ScreenScript
    {
        #region Base Event Hanlder

        [HandleUpdateEvent(EventType = HandlerType.EVN_PUSH_HANDLER)]
        private void GotoLoginScreen(params object[] parameters)
        {
        }
        #endregion Base Event Hanlder
    }
}
