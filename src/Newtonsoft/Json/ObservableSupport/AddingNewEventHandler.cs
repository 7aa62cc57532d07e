/*
 * Event handler signature that takes a sender and AddingNewEventArgs.
 */
namespace Newtonsoft.Json.ObservableSupport
{
  public delegate void AddingNewEventHandler(object sender, AddingNewEventArgs e);
}
