/*
 * Length, Fixed and Percent, numbered 0 to 2. Length is the default.
 */
namespace Spine
{
    public enum SpacingMode
    {
        Length,
        Fixed,
        Percent
    }
}
