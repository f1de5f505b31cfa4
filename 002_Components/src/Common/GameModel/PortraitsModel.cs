using Components.Avatar;
using GameBase;

namespace Common.GameModel
{
    public enum PortraitEffectMode
    {
        normal,
        /// <summary>The acts play one after the other, as a storyboard.</summary>
        storyboard,
    }

    /// <summary>Portraits of players at their seats, each playing an act with a text.</summary>
    public class PortraitsModel
    {
        public class Act
        {
            public AvatarAnimMix animMix;
            public TSeatType seat;
            /// <summary>Seconds.</summary>
            public float playTime;
            public string text;
        }

        public readonly bool isShow;
        public readonly Act[] acts;
        public PortraitEffectMode effectMode;

        public PortraitsModel(bool isShow, Act[] acts)
        {
            this.isShow = isShow;
            this.acts = acts;
        }
    }
}
