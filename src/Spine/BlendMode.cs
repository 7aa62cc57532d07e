/*
 * Four blend modes numbered 0 to 3. Normal is the default.
 */
namespace Spine
{
    public enum BlendMode
    {
        Normal,
        Additive,
        Multiply,
        Screen
    }
}
