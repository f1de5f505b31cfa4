// Stand-in for UnityEngine: sound. A clip is its name and length; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
    }
}
