using System.Collections.Generic;
using Interface;
using UnityEngine;

namespace Network
{
    /// <summary>
    /// Routes each push to every handler registered for the first three letters of its code run
    /// ("ACC5" goes to the "ACC" handlers), in the order they registered.
    /// </summary>
    public class PushManager
    {
        private static PushManager instance;
        private readonly Dictionary<string, List<IPushHandler>> handlers = new Dictionary<string, List<IPushHandler>>();

        public static PushManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PushManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Registering the same handler twice for one code keeps a single entry.
        /// </summary>
        public void RegisterPushHandler(string code, IPushHandler handler)
        {
            List<IPushHandler> list;
            if (!handlers.TryGetValue(code, out list))
            {
                list = new List<IPushHandler>();
                handlers[code] = list;
            }
            if (handler != null && !list.Contains(handler))
            {
                list.Add(handler);
            }
        }

        public void UnRegisterPushHandler(string code, IPushHandler handler)
        {
            List<IPushHandler> list;
            if (handlers.TryGetValue(code, out list))
            {
                list.Remove(handler);
            }
        }

        /// <summary>
        /// Starts every matching handler's HandlePush as a coroutine on the runner; returns how
        /// many handlers took the push.
        /// </summary>
        public int HandlePush(string codeRun, Dictionary<byte, object> data, MonoBehaviour runner)
        {
            string code = codeRun == null || codeRun.Length < 3 ? codeRun ?? string.Empty : codeRun.Substring(0, 3);
            List<IPushHandler> list;
            if (!handlers.TryGetValue(code, out list) || list.Count == 0)
            {
                return 0;
            }
            IPushHandler[] targets = list.ToArray();
            foreach (IPushHandler handler in targets)
            {
                try
                {
                    runner.StartCoroutine(handler.HandlePush(codeRun, data));
                }
                catch (System.Exception e)
                {
                    Debug.LogError("push " + codeRun + " failed in " + handler + ": " + e);
                }
            }
            return targets.Length;
        }
    }
}
