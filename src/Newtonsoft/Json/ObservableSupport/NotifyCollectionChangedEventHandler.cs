/*
 * Serializable handler signature for collection change events.
 */
using System;

namespace Newtonsoft.Json.ObservableSupport
{
  [Serializable]
  public delegate void NotifyCollectionChangedEventHandler(object sender, NotifyCollectionChangedEventArgs e);
}
