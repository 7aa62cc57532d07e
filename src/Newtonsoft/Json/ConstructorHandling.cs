/*
 * Constructor handling options. Default is the zero value, so a new field starts with it.
 */
namespace Newtonsoft.Json
{
  public enum ConstructorHandling
  {
    Default,
    AllowNonPublicDefaultConstructor
  }
}
