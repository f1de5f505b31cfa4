using Components.Audio;
using UnityEngine;

namespace GameBase
{
    /// <summary>A scene's player of a part's sound cues, which go to the app's effect sounds.</summary>
    public class AudioSourceMgr<T> : SingletonSceneMonoBehaviour<T> where T : AudioSourceMgr<T>
    {
        protected void playOneShot(AudioClip clip)
        {
            App.audioPlayer.PlayOneShot(clip, AudioSourceType.Effect);
        }
    }
}
