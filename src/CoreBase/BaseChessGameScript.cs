/*
 * A chess game screen script that inherits everything from BaseGameScript unchanged.
 */
using AppConfig;

using CoreBase.Controller;
using CoreBase.UI;


using UnityEngine;
using UnityEngine.UI;

using static CoreBase.Async.Executor;

namespace CoreBase
{
    public class BaseChessGameScript : BaseGameScript
    {
    }
}
