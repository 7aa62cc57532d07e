/*
 * Flags where All (3) combines Objects (1) and Arrays (2), and None (0) sets no bit.
 */
using System;
namespace Newtonsoft.Json
{
  [Flags]
  public enum PreserveReferencesHandling
  {
    None = 0,
    Objects = 1,
    Arrays = 2,
    All = Arrays | Objects, // 0x00000003
  }
}
