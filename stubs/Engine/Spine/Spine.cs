// Stand-in of the Spine runtime (not the real one): plain members that record the animation played; each lasts Animation.Duration.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class Animation
    {
        public string Name;
        /// <summary>
        /// Every animation lasts one second here; in Spine the duration comes from the skeleton
        /// data.
        /// </summary>
        public float Duration = 1f;
    }

    public class TrackEntry
    {
        public Animation Animation;
        public bool Loop;
        public float TrackTime;
    }

    public class AnimationState
    {
        public delegate void TrackEntryDelegate(TrackEntry trackEntry);
        public event TrackEntryDelegate Complete;
        readonly Dictionary<int, TrackEntry> __tracks = new Dictionary<int, TrackEntry>();
        readonly Dictionary<int, Queue<TrackEntry>> __queued = new Dictionary<int, Queue<TrackEntry>>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            __Queue(trackIndex).Clear();
            return __tracks[trackIndex] = new TrackEntry { Animation = new Animation { Name = animationName }, Loop = loop };
        }

        /// <summary>
        /// delay is ignored: a queued entry starts only when the current non-looping one completes,
        /// so nothing queued after a looping entry ever plays. In Spine the delay sets when the
        /// entry starts.
        /// </summary>
        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            if (GetCurrent(trackIndex) == null) return SetAnimation(trackIndex, animationName, loop);
            var e = new TrackEntry { Animation = new Animation { Name = animationName }, Loop = loop };
            __Queue(trackIndex).Enqueue(e);
            return e;
        }

        public TrackEntry GetCurrent(int trackIndex) { return __tracks.TryGetValue(trackIndex, out TrackEntry e) ? e : null; }

        Queue<TrackEntry> __Queue(int track)
        {
            if (!__queued.TryGetValue(track, out Queue<TrackEntry> q)) __queued[track] = q = new Queue<TrackEntry>();
            return q;
        }

        /// <summary>Advances the tracks; Complete fires at the end of each loop (or once for a single play, then the next queued one starts).</summary>
        public void Update(float delta)
        {
            foreach (var kv in new List<KeyValuePair<int, TrackEntry>>(__tracks))
            {
                TrackEntry e = kv.Value;
                float before = e.TrackTime, d = e.Animation.Duration;
                e.TrackTime += delta;
                if (d <= 0 || (int)(e.TrackTime / d) == (int)(before / d) || !e.Loop && before >= d) continue;
                Complete?.Invoke(e);
                if (!e.Loop && __Queue(kv.Key).Count > 0 && __tracks[kv.Key] == e) __tracks[kv.Key] = __Queue(kv.Key).Dequeue();
            }
        }
    }
}

namespace Spine.Unity
{
    [RequireComponent(typeof(MeshRenderer))]
    public class SkeletonRenderer : MonoBehaviour
    {
        public Dictionary<Material, Material> CustomMaterialOverride = new Dictionary<Material, Material>();
    }

    public class SkeletonAnimation : SkeletonRenderer
    {
        [SerializeField] protected string _animationName;
        public bool loop;
        public float timeScale = 1f;
        public AnimationState AnimationState { get; } = new AnimationState();

        public string AnimationName
        {
            get { TrackEntry e = AnimationState.GetCurrent(0); return e == null ? _animationName : e.Animation.Name; }
            set { _animationName = value; AnimationState.SetAnimation(0, value, loop); }
        }

        void Awake()
        {
            GetComponent<MeshRenderer>().sharedMaterial = Material.__New(name);     // the skeleton's atlas material
            if (!string.IsNullOrEmpty(_animationName)) AnimationState.SetAnimation(0, _animationName, loop);
        }

        void Update() { AnimationState.Update(Time.deltaTime * timeScale); }
    }
}
