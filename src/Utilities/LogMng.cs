/*
 * Writes tagged lines to Unity's console, as ordinary log entries or as errors.
 */
using UnityEngine;

namespace Utilities
{
    /// <summary>
    /// Tagged log lines.
    /// </summary>
    public static class LogMng
    {
        public static void Log(string tag, string message)
        {
            // Tag "Net" and message "closed" print as "[Net] closed".
            Debug.Log("[" + tag + "] " + message);
        }

        public static void LogError(string tag, string message)
        {
            Debug.LogError("[" + tag + "] " + message);
        }
    }
}
