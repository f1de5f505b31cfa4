// Stand-in for the app's audio player (App.audioPlayer): it keeps the volumes and switches the settings read
// back; nothing is heard.
using System.Collections.Generic;
using UnityEngine;

namespace Components.Audio
{
    public class AudioPlayer
    {
        /// <summary>
        /// Volume per group. A group that was never set reads as 1.
        /// </summary>
        private readonly Dictionary<AudioGroupType, float> _groupVolumes = new Dictionary<AudioGroupType, float>();
        /// <summary>
        /// Groups switched off. A group absent from this set counts as on, so every group starts
        /// on.
        /// </summary>
        private readonly HashSet<AudioGroupType> _groupsOff = new HashSet<AudioGroupType>();
        private readonly Dictionary<AudioSourceType, float> _sourceVolumes = new Dictionary<AudioSourceType, float>();

        public void PlayOneShot(AudioClip clip, AudioSourceType sourceType)
        {
        }

        public void SetAudioSourceVolume(AudioSourceType sourceType, float volume) => _sourceVolumes[sourceType] = volume;

        public float GetAudioVolume(AudioGroupType group) => _groupVolumes.TryGetValue(group, out var v) ? v : 1f;

        public void SetAudioGroupVolume(AudioGroupType group, float volume) => _groupVolumes[group] = volume;

        public bool IsAudioGroupOn(AudioGroupType group) => !_groupsOff.Contains(group);

        public void ToggleAudioGroupOn(AudioGroupType group)
        {
            // Remove returns false when the group was on, and the group is then added. Each call
            // flips the group, e.g. on, off, on.
            if (!_groupsOff.Remove(group)) _groupsOff.Add(group);
        }
    }
}
