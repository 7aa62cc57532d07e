/*
 * Include (0, the default) or Ignore (1) for null values.
 */
namespace Newtonsoft.Json
{
  public enum NullValueHandling
  {
    Include,
    Ignore,
  }
}
