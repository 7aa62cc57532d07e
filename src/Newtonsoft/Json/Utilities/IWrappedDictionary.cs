/*
 * Non-generic dictionary view that exposes its underlying dictionary as object.
 */
using System.Collections;

namespace Newtonsoft.Json.Utilities
{
  internal interface IWrappedDictionary : IDictionary, IEnumerable, ICollection
  {
    object UnderlyingDictionary { get; }
  }
}
