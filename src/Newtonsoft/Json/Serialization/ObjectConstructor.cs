/*
 * Constructor delegate that takes params object[], so arguments can be passed one by one or as an
 * array.
 */
namespace Newtonsoft.Json.Serialization
{
  public delegate object ObjectConstructor<T>(params object[] args);
}
