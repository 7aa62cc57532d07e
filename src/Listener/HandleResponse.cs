/*
 * Response callback with the same signature as IPushHandler.HandlePush, so such a method can be
 * bound to this delegate directly.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Listener
{
    [Obfuscation(Feature = "renaming", Exclude = true)]
    public delegate IEnumerator HandleResponse(string CodeRun,Dictionary<byte,object> Data);
}
