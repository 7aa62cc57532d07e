/*
 * Coroutine helpers added as extension methods to any object, whose receiver is never used; they
 * wait a fixed time or poll a WaitNotify flag.
 */
using System.Collections;

using UnityEngine;

namespace CoreBase.Extention
{
    public static class WaitEx
    {
        public static IEnumerator WaitForSeconds(this object controller, float seconds)
        {
            yield return new WaitForSeconds(seconds);
        }

        public static IEnumerator WaitUntilNotify(this object controller, WaitNotify notify)
        {
            // Checks the flag every half second, so completion is noticed up to 0.5 s late; if the
            // flag is already set, only the end-of-frame wait remains.
            while (!notify.FinishWait)
            {
                yield return new WaitForSeconds(0.5f);
            }
            yield return new WaitForEndOfFrame();
        }

        public static IEnumerator WaitUntilNotify(this object controller, WaitNotify notify, float interval)
        {
            // Same polling as the overload above, but the caller chooses the delay between checks.
            while (!notify.FinishWait)
            {
                yield return new WaitForSeconds(interval);
            }
            yield return new WaitForEndOfFrame();
        }
    }
}
