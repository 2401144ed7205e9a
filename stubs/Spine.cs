// Stand-in for the Spine runtime (Spine, Spine.Unity): skeleton animations with no art. Each
// animation lasts one fixed length; the state raises Complete each time a track's animation ends.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public const float AnimationLength = 1f;

        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
        public event CompleteDelegate Complete;

        class Track { public string name; public bool loop; public float time; public int count; }
        readonly Dictionary<int, Track> tracks = new Dictionary<int, Track>();

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            tracks[trackIndex] = new Track { name = animationName, loop = loop };
        }
        public void ClearTrack(int trackIndex) { tracks.Remove(trackIndex); }

        public void Update(float delta)
        {
            foreach (var pair in new List<KeyValuePair<int, Track>>(tracks))
            {
                Track track = pair.Value;
                if (!track.loop && track.count > 0) continue;
                track.time += delta;
                if (track.time < AnimationLength) continue;
                track.time = track.loop ? track.time - AnimationLength : AnimationLength;
                track.count++;
                if (Complete != null) Complete(this, pair.Key, track.count);
            }
        }

        /// <summary>The name of the animation on track 0.</summary>
        public override string ToString()
        {
            Track track;
            return tracks.TryGetValue(0, out track) ? track.name : "<none>";
        }
    }

    public class Skeleton
    {
        public bool FlipX;
        public bool flipX { get { return FlipX; } set { FlipX = value; } }
        // Without bones there is no pose to reset.
        public void SetBonesToSetupPose() { }
        public void SetToSetupPose() { }
    }
}

namespace Spine.Unity
{
    public class SkeletonRenderer : MonoBehaviour
    {
        Skeleton current;
        public Skeleton skeleton { get { return current ?? (current = new Skeleton()); } }
        public virtual void Reset() { current = null; }
    }
}

/// <summary>Plays AnimationName from the start and advances its state every frame.</summary>
public class SkeletonAnimation : Spine.Unity.SkeletonRenderer
{
    public string AnimationName;
    public bool loop;
    Spine.AnimationState current;

    public Spine.AnimationState state { get { return current ?? (current = new Spine.AnimationState()); } }

    void Awake()
    {
        if (!string.IsNullOrEmpty(AnimationName)) state.SetAnimation(0, AnimationName, loop);
    }
    void Update() { state.Update(Time.deltaTime); }

    public override void Reset()
    {
        base.Reset();
        current = null;
    }
}
