/*
 * Non-generic list view that exposes its underlying list as object.
 */
using System.Collections;

namespace Newtonsoft.Json.Utilities
{
  internal interface IWrappedList : IList, IEnumerable, ICollection
  {
    object UnderlyingList { get; }
  }
}
