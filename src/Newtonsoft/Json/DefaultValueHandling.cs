/*
 * Flags where IgnoreAndPopulate (3) equals Ignore (1) | Populate (2), and Include (0) sets no bit.
 */
using System;

namespace Newtonsoft.Json
{
  [Flags]
  public enum DefaultValueHandling
  {
    Include = 0,
    Ignore = 1,
    Populate = 2,
    IgnoreAndPopulate = 3,
  }
}
