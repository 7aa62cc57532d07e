/*
 * Five change kinds numbered 0 to 4. Add is the default.
 */
namespace Newtonsoft.Json.ObservableSupport
{
  public enum NotifyCollectionChangedAction
  {
    Add,
    Remove,
    Replace,
    Move,
    Reset,
  }
}
