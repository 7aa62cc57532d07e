namespace Newtonsoft.Json.ObservableSupport
{
  using System.ComponentModel;

  public interface INotifyPropertyChanging
  {
    /// <summary>
    /// The handler type resolves to this namespace's PropertyChangingEventHandler before the
    /// System.ComponentModel one.
    /// </summary>
    event PropertyChangingEventHandler PropertyChanging;
  }
}
