using System;

namespace Components.PerspectiveBalance
{
    /// <summary>The next-game choice of a balance: whether the next game may be chosen, and what the choice does (true for the next game).</summary>
    public class NextGameModel
    {
        public bool canNextGame;
        public Action<bool> onChosen;
        public bool countdown;
        public bool autoNext;

        public void Choose(bool nextGame) => onChosen?.Invoke(nextGame);
    }
}
