/*
 * Logs a message to the Unity console, prefixed by the sender's class name unless sender is null.
 */
using UnityEngine;

namespace Base.Utils
{
    /// <summary>
    /// Debug helpers.
    /// </summary>
    public static class Utilities
    {
        public static void LogBagOfTricks(object sender, string log)
        {
            Debug.Log((sender == null ? "" : sender.GetType().Name + ": ") + log);
        }
    }
}
