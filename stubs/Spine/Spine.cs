// Stand-in for the Spine runtime (spine-csharp and spine-unity): animation state with timed Start/Complete events, no skeleton data.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Skeleton { }

    public class Event { }

    public class Animation
    {
        public Animation(string name, float duration) { Name = name; Duration = duration; }
        public string Name { get; private set; }
        public float Duration { get; private set; }
    }

    public class TrackEntry
    {
        public Animation Animation;
        public int TrackIndex;
        public bool Loop;
        public float TrackTime;
        internal float nextComplete;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public event TrackEntryDelegate Start, Complete;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();
        object owner;

        // Each component keeps its own state, a copy made by Instantiate too.
        internal static AnimationState Own(ref AnimationState state, object owner)
        {
            if (state == null || !ReferenceEquals(state.owner, owner)) state = new AnimationState { owner = owner };
            return state;
        }

        // With no skeleton data every animation lasts one second.
        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            while (tracks.Count <= trackIndex) tracks.Add(null);
            var entry = new TrackEntry { Animation = new Animation(animationName, 1f), TrackIndex = trackIndex, Loop = loop, nextComplete = 1f };
            tracks[trackIndex] = entry;
            if (Start != null) Start(entry);
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex) => trackIndex < tracks.Count ? tracks[trackIndex] : null;

        /// <summary>
        /// This only empties the slot, and no event fires. spine-csharp raises End for the cleared
        /// entry, an event this stub lacks.
        /// </summary>
        public void ClearTrack(int trackIndex) { if (trackIndex < tracks.Count) tracks[trackIndex] = null; }

        public void Update(float delta)
        {
            for (int i = 0; i < tracks.Count; i++)
            {
                TrackEntry e = tracks[i];
                if (e == null || e.nextComplete < 0) continue;
                e.TrackTime += delta;
                while (tracks[i] == e && e.nextComplete >= 0 && e.TrackTime >= e.nextComplete)
                {
                    e.nextComplete = e.Loop ? e.nextComplete + e.Animation.Duration : -1;
                    if (Complete != null) Complete(e);
                }
            }
        }
    }
}

namespace Spine.Unity
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class SpineAnimation : PropertyAttribute { }

    public class SkeletonAnimation : MonoBehaviour
    {
        Spine.AnimationState animationState;
        public float timeScale = 1f;

        public Spine.AnimationState state => Spine.AnimationState.Own(ref animationState, this);

        public Skeleton Skeleton { get; } = new Skeleton();

        // Setting a name plays it looping on track 0; null clears the track.
        public string AnimationName
        {
            get { TrackEntry e = state.GetCurrent(0); return e == null ? null : e.Animation.Name; }
            // Always plays looping, whereas spine-unity passes the component's loop field.
            set { if (value == AnimationName) return; if (string.IsNullOrEmpty(value)) state.ClearTrack(0); else state.SetAnimation(0, value, true); }
        }

        void Update() { state.Update(Time.deltaTime * timeScale); }
    }

    public class SkeletonGraphic : MonoBehaviour
    {
        Spine.AnimationState state;

        public Spine.AnimationState AnimationState => Spine.AnimationState.Own(ref state, this);

        /// <summary>
        /// Only drops the state, so the next AnimationState read creates an empty one without the
        /// old Start and Complete handlers. No skeleton data is reloaded.
        /// </summary>
        public void Initialize(bool overwrite) { if (overwrite) state = null; }

        void Update() { AnimationState.Update(Time.deltaTime); }
    }
}
