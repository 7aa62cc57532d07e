/*
 * Global (0, the default) or Local (1) gradient mode.
 */
using UnityEngine;

namespace UnityEngine.UI.Extensions
{
    public enum GradientMode
    {
        Global,
        Local
    }
}
