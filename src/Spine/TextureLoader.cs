/*
 * Loads a texture for an AtlasPage from a path, and unloads a texture typed as object.
 */
namespace Spine
{
    public interface TextureLoader
    {
        void Load(AtlasPage page, string path);

        void Unload(object texture);
    }
}
