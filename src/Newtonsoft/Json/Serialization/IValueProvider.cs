/*
 * Gets and sets a value on a target passed in each call, so one provider can serve many objects.
 */
namespace Newtonsoft.Json.Serialization
{
  public interface IValueProvider
  {
    void SetValue(object target, object value);

    object GetValue(object target);
  }
}
