using System;

namespace Common
{
    /// <summary>Whether the player's seat is played for them (auto-play), with the action that cancels it.</summary>
    public class DelegatePlayingModel
    {
        public readonly bool isDelegating;
        public readonly int viewSeat;
        public readonly Action onCancel;

        public DelegatePlayingModel(bool isDelegating, int viewSeat, Action onCancel)
        {
            this.isDelegating = isDelegating;
            this.viewSeat = viewSeat;
            this.onCancel = onCancel;
        }
    }
}
