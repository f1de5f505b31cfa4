// Stand-in for UnityEngine: a source of sound on an object, with the clip it plays; nothing is heard.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
    }
}
