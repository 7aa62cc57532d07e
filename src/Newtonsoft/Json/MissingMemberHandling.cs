/*
 * Two choices: Ignore (0, the default) and Error (1).
 */
namespace Newtonsoft.Json
{
  public enum MissingMemberHandling
  {
    Ignore,
    Error,
  }
}
