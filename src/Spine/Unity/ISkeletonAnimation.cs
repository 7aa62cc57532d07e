/*
 * Exposes a Skeleton and three bone-update events whose handlers receive an ISkeletonAnimation.
 */
namespace Spine.Unity {
	public interface ISkeletonAnimation {
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;

		Skeleton Skeleton { get; }
	}
}
