/*
 * Tangent, Chain and ChainScale, numbered 0 to 2. Tangent is the default.
 */
namespace Spine
{
    public enum RotateMode
    {
        Tangent,
        Chain,
        ChainScale
    }
}
