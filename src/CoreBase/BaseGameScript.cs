/*
 * A game screen script layer that only inherits BaseAppScript.
 */
using AppConfig;

using CoreBase.Controller;

namespace CoreBase
{
    public class BaseGameScript : BaseAppScript
    {
    }
}
