// Stand-in for the Spine runtime for Unity (Spine.Unity: SkeletonRenderer, SkeletonAnimation, SkeletonDataAsset, MeshGenerator): not the real runtime; a renderer draws nothing.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : Object { }

    public class MeshGenerator { }

    /// <summary>Draws nothing.</summary>
    public class SkeletonRenderer : MonoBehaviour { }

    public class SkeletonAnimation : SkeletonRenderer
    {
        Spine.AnimationState animationState;

        public Spine.AnimationState state { get { return animationState ?? (animationState = new Spine.AnimationState()); } }
    }
}
