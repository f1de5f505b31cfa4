// Stand-in for the app's sound library (App.AudioManager): the background music and the named sounds; nothing
// is heard.
namespace Components.Audio
{
    public class AudioManager
    {
        public void PlayBGM()
        {
        }

        public void PlayOneShot(AudioTag tag, AudioSourceType sourceType)
        {
        }
    }
}
