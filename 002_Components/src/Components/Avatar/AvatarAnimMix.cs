using System;

namespace Components.Avatar
{
    /// <summary>The gestures an avatar plays.</summary>
    public enum AvatarGesture
    {
        Idle,
        HostHey,
    }

    /// <summary>
    /// What an avatar plays at once: a gesture, and optionally a face, a voice, an effect and a prop, under a name.
    /// </summary>
    [Serializable]
    public class AvatarAnimMix
    {
        public AvatarGesture gesture;
        public string face;
        public string voice;
        public string name;
        public string effect;
        public string prop;

        public static AvatarAnimMix Make(AvatarGesture gesture, string face, string voice, string name, string effect, string prop) =>
            new AvatarAnimMix { gesture = gesture, face = face, voice = voice, name = name, effect = effect, prop = prop };
    }
}
