/*
 * Flags where All (3) equals Objects | Arrays and does not include Auto (4).
 */
using System;
namespace Newtonsoft.Json
{
  [Flags]
  public enum TypeNameHandling
  {
    None = 0,
    Objects = 1,
    Arrays = 2,
    Auto = 4,
    All = Arrays | Objects, // 0x00000003
  }
}
