/*
 * Fixed (0, the default) or Percent (1).
 */
namespace Spine
{
    public enum PositionMode
    {
        Fixed,
        Percent
    }
}
