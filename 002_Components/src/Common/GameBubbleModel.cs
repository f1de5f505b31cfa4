using System;

namespace Common
{
    /// <summary>A speech bubble over a view seat; onShow runs when it appears.</summary>
    public class GameBubbleModel
    {
        public readonly int viewSeat;
        public readonly string text;
        public readonly Action onShow;

        public GameBubbleModel(int viewSeat, string text, Action onShow = null)
        {
            this.viewSeat = viewSeat;
            this.text = text;
            this.onShow = onShow;
        }
    }
}
