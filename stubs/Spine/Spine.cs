// Stand-in for the Spine runtime (Spine: AnimationState, TrackEntry, Skeleton, AtlasPage): not the real runtime; nothing is animated.
using System.Collections.Generic;

namespace Spine
{
    /// <summary>Keeps the animation set on each track; no animation is played.</summary>
    public class AnimationState
    {
        readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            TrackEntry entry = new TrackEntry(trackIndex, animationName, loop);
            tracks[trackIndex] = entry;
            return entry;
        }
    }

    public class TrackEntry
    {
        internal readonly int trackIndex;
        internal readonly string animationName;
        internal readonly bool loop;

        internal TrackEntry(int trackIndex, string animationName, bool loop)
        {
            this.trackIndex = trackIndex;
            this.animationName = animationName;
            this.loop = loop;
        }

        public override string ToString() { return animationName; }
    }

    public class Skeleton { }

    public class AtlasPage { }
}
