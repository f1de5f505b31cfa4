/*
 * Plays the chat sound effects: each public method passes one of three inspector-assigned clips to
 * the base class's playOneShot, for a new message and for opening or closing chat input.
 */
using GameBase;
using UnityEngine;

namespace Components.Chat
{
    public class ChatAudioSourceMgr : AudioSourceMgr<ChatAudioSourceMgr>
    {
        [SerializeField]
        private AudioClip newMsgClip;
        [SerializeField]
        private AudioClip toggleOnClip;
        [SerializeField]
        private AudioClip toggleOffClip;

        public void PlayNewMessage()
        {
            playOneShot(newMsgClip);
        }

        public void PlayToggleOn()
        {
            playOneShot(toggleOnClip);
        }

        public void PlayToggleOff()
        {
            playOneShot(toggleOffClip);
        }
    }
}
