/*
 * Requirement levels Default, AllowNull and Always, numbered 0 to 2.
 */
namespace Newtonsoft.Json
{
  public enum Required
  {
    Default,
    AllowNull,
    Always,
  }
}
