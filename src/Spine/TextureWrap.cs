/*
 * Three wrap modes. MirroredRepeat is 0 and therefore the default.
 */
namespace Spine
{
    public enum TextureWrap
    {
        MirroredRepeat,
        ClampToEdge,
        Repeat
    }
}
