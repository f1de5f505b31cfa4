using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Playables;

namespace Components.Timeline
{
    /// <summary>
    /// A timeline played by its director: tracks of clips, each track bound to the object it drives (SetBinding).
    /// Init gives the unit clips of its own, so that setting one up leaves the prefab's clips as they are.
    /// </summary>
    public class TimelineUnit : MonoBehaviour
    {
        [Serializable]
        public class Track
        {
            public string name;
            public TimelineClipAsset[] clips = new TimelineClipAsset[0];
        }

        public PlayableDirector director;
        [SerializeField] private Track[] tracks = new Track[0];

        /// <summary>The timeline of the tracks, as the director plays it.</summary>
        sealed class TracksAsset : PlayableAsset
        {
            public TimelineUnit unit;
            readonly HashSet<TimelineClipAsset> ended = new HashSet<TimelineClipAsset>();

            public override double duration => unit.tracks.SelectMany(t => t.clips).Select(c => c.start + c.duration).DefaultIfEmpty(0).Max();

            public override void Evaluate(PlayableDirector director, double time)
            {
                if (time <= 0) ended.Clear();
                foreach (var track in unit.tracks)
                {
                    var binding = director.GetGenericBinding(track.clips.FirstOrDefault()) ?? unit.GetBinding(track.name);
                    foreach (var clip in track.clips)
                    {
                        if (time < clip.start || ended.Contains(clip)) continue;
                        var progress = clip.duration <= 0 ? 1f : (float)Math.Min(1, (time - clip.start) / clip.duration);
                        clip.ProcessFrame(binding, progress, director);
                        if (progress >= 1 && ended.Add(clip)) clip.OnClipEnd(binding, director);
                    }
                }
            }
        }

        private readonly Dictionary<string, UnityEngine.Object> _bindings = new Dictionary<string, UnityEngine.Object>();

        public TimelineUnit Init()
        {
            foreach (var track in tracks) track.clips = track.clips.Select(c => c == null ? null : Instantiate(c)).Where(c => c != null).ToArray();
            if (director == null) director = gameObject.AddComponent<PlayableDirector>();
            director.playableAsset = new TracksAsset { unit = this };
            return this;
        }

        public void Play() => director.Play();

        /// <summary>The clip of type T and name on the named track; null for none.</summary>
        public T GetClip<T>(string trackName, string clipName) where T : TimelineClipAsset =>
            tracks.Where(t => t.name == trackName).SelectMany(t => t.clips).OfType<T>().FirstOrDefault(c => c.clipName == clipName || c.GetType().Name == clipName);

        /// <summary>Binds the named track to the object it drives.</summary>
        public void SetBinding(string trackName, UnityEngine.Object target) => _bindings[trackName] = target;

        public UnityEngine.Object GetBinding(string trackName) => _bindings.TryGetValue(trackName, out var b) ? b : null;

        /// <summary>Adds a track of clips (as a timeline asset would hold it).</summary>
        public void AddTrack(string name, params TimelineClipAsset[] clips) =>
            tracks = tracks.Append(new Track { name = name, clips = clips }).ToArray();
    }
}
