// Stand-in for the Spine runtime (Spine: AnimationState, TrackEntry, Skeleton, AtlasPage): not the real runtime; nothing is animated.

namespace Spine
{
    /// <summary>No animation is played; SetAnimation only hands back the entry naming it.</summary>
    public class AnimationState
    {
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            return new TrackEntry(animationName);
        }
    }

    public class TrackEntry
    {
        internal readonly string animationName;

        internal TrackEntry(string animationName)
        {
            this.animationName = animationName;
        }

        public override string ToString() { return animationName; }
    }

    public class Skeleton { }

    public class AtlasPage { }
}
