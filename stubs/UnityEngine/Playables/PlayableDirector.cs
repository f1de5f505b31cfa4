// Stand-in for Unity's Playables: a director plays its playable asset over frames from time 0 to its duration,
// evaluating it each frame at the director's time, and tells when it stops. Exposed references hold their value.
using System;

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    /// <summary>What a director plays: evaluated at a time, over a duration.</summary>
    public abstract class PlayableAsset : ScriptableObject
    {
        public abstract double duration { get; }

        /// <summary>Sets what the asset drives to its state at time (seconds), by the director's bindings.</summary>
        public abstract void Evaluate(PlayableDirector director, double time);
    }

    public class PlayableDirector : MonoBehaviour
    {
        public PlayableAsset playableAsset;
        public double time { get; set; }
        public PlayState state { get; private set; } = PlayState.Paused;
        public double duration => playableAsset == null ? 0 : playableAsset.duration;
        public event Action<PlayableDirector> stopped;
        public event Action<PlayableDirector> played;

        readonly System.Collections.Generic.Dictionary<Object, Object> bindings = new System.Collections.Generic.Dictionary<Object, Object>();

        public void SetGenericBinding(Object key, Object value) => bindings[key] = value;

        public Object GetGenericBinding(Object key) => key != null && bindings.TryGetValue(key, out var v) ? v : null;

        public void Play()
        {
            time = 0;
            state = PlayState.Playing;
            played?.Invoke(this);
            playableAsset?.Evaluate(this, time);
        }

        public void Stop()
        {
            if (state != PlayState.Playing) return;
            state = PlayState.Paused;
            stopped?.Invoke(this);
        }

        void Update()
        {
            if (state != PlayState.Playing) return;
            time = Math.Min(time + Time.deltaTime, duration);
            playableAsset?.Evaluate(this, time);
            if (time >= duration) Stop();
        }
    }

    /// <summary>A reference to an object of the scene, here its value itself.</summary>
    public struct ExposedReference<T> where T : Object
    {
        public T defaultValue;

        public T Resolve(object resolver) => defaultValue;
    }
}
