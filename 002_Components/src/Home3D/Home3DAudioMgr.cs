using GameBase;
using UnityEngine;

namespace Home3D
{
    /// <summary>Plays the home scene's sound cues; each clip is assigned in the scene.</summary>
    public class Home3DAudioMgr : AudioSourceMgr<Home3DAudioMgr>
    {
        [SerializeField]
        private AudioClip createConsortiaSuccessClip;

        public void playCreateConsortiaSuccess()
        {
            playOneShot(createConsortiaSuccessClip);
        }
    }
}
