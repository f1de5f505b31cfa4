using System;

namespace Common.GameModel
{
    /// <summary>The room's return button: shown or not, and what a click does.</summary>
    public class ReturnModel
    {
        public readonly Action onReturn;
        public readonly bool show;

        public ReturnModel(Action onReturn, bool show = true)
        {
            this.onReturn = onReturn;
            this.show = show;
        }
    }
}
