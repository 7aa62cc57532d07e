/*
 * Loop options Error, Ignore and Serialize. Error is 0 and therefore the default.
 */
namespace Newtonsoft.Json
{
  public enum ReferenceLoopHandling
  {
    Error,
    Ignore,
    Serialize,
  }
}
