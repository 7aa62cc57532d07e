/*
 * A chess game controller that passes its view to BaseGameController and defines TableState.
 */
using UnityEngine;

using CoreBase.Async;

using AppConfig;

using Broadcast;

using CoreBase.UI;

namespace CoreBase.Controller
{
    public class BaseChessGameController : BaseGameController
    {
        /// <summary>
        /// NONE and EMPTY sit below zero, ahead of INIT, PLAY and END.
        /// </summary>
        public enum TableState
        {
            NONE = -2,
            EMPTY = -1,
            INIT = 0,
            PLAY = 1,
            END = 2
        }
        public BaseChessGameController(Interface.IView view) : base(view)
        {
        }
    }
}
