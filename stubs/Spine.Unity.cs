// Stand-in for the Spine runtime (Spine, Spine.Unity), the skeleton animation renderer, which
// can't be had here. No skeleton is drawn: it keeps the animation last set on each track.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public readonly Dictionary<int, string> tracks = new Dictionary<int, string>();
        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            tracks[trackIndex] = animationName + (loop ? " (loop)" : "");
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public Spine.AnimationState AnimationState = new Spine.AnimationState();
        public override string ToString() { return string.Join(", ", AnimationState.tracks.Values); }
    }
}
