/*
 * Read-only access to a SkeletonDataAsset and a Skeleton.
 */
using UnityEngine;

namespace Spine.Unity {
	public interface ISkeletonComponent {
		SkeletonDataAsset SkeletonDataAsset { get; }
		Skeleton Skeleton { get; }
	}
}
