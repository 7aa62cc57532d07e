/*
 * Handles a pushed message and returns an IEnumerator, so the handling can run as a Unity
 * coroutine across frames.
 */
using System.Collections.Generic;
using System.Collections;
namespace Interface
{
    public interface IPushHandler
    {
        IEnumerator HandlePush(string coderun, Dictionary<byte, object> data);
    }
}
