/*
 * Callback that receives an ISkeletonAnimation, used as the type of ISkeletonAnimation's three
 * events.
 */
namespace Spine.Unity {
	public delegate void UpdateBonesDelegate (ISkeletonAnimation animated);
}
