/*
 * Plays a given clip once on the shared audio player's Sfx source and ignores a null clip.
 */
using UnityEngine;
using static App;
using Components.Audio;

namespace AppIntegrated.EntityBridge.ActionComp
{
  public class AudioActionComp : MonoBehaviour
  {
    public void PlayOneShot(AudioClip audioClip)
    {
      if (audioClip != null)
      {
        audioPlayer.PlayOneShot(audioClip, AudioSourceType.Sfx);
      }
    }
  }
}
