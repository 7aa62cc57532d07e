/*
 * Exposes a renderer object typed as plain object.
 */
namespace Spine
{
	public interface IHasRendererObject
	{
		object RendererObject { get; }
	}
}
