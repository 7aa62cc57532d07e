/*
 * Serializable handler signature that carries PropertyChangingEventArgs.
 */
namespace Newtonsoft.Json.ObservableSupport
{
  using System;

  [Serializable]
  public delegate void PropertyChangingEventHandler(object sender, PropertyChangingEventArgs e);
}
