using UnityEngine;
using UnityEngine.Playables;

namespace Components.Timeline
{
    /// <summary>A clip of a timeline track: from start for duration seconds, driving the track's bound object.</summary>
    public abstract class TimelineClipAsset : ScriptableObject
    {
        public string clipName;
        public double start;
        public double duration = 1;

        /// <summary>Drives the bound object at the clip's progress (0 at its start, 1 at its end).</summary>
        public abstract void ProcessFrame(Object binding, float progress, PlayableDirector director);

        /// <summary>Runs once when the timeline passes the clip's end.</summary>
        public virtual void OnClipEnd(Object binding, PlayableDirector director)
        {
        }
    }
}
