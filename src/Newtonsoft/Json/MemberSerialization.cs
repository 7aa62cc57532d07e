/*
 * Member selection modes. OptOut is 0 and therefore the default.
 */
namespace Newtonsoft.Json
{
  public enum MemberSerialization
  {
    OptOut,
    OptIn,
  }
}
