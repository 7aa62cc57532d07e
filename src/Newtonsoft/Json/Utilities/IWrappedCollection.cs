/*
 * Non-generic list view that also exposes its underlying collection as object.
 */
using System.Collections;

namespace Newtonsoft.Json.Utilities
{
  internal interface IWrappedCollection : IList, IEnumerable, ICollection
  {
    object UnderlyingCollection { get; }
  }
}
