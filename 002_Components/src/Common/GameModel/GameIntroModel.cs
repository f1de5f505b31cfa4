namespace Common.GameModel
{
    /// <summary>The game's intro over the table: ready to start, playing, showing the balance, or off.</summary>
    public class GameIntroModel
    {
        public enum State
        {
            Play,
            Ready,
            Balance,
            Off,
        }

        public State state;
        /// <summary>Whether the intro of a game that starts highlights its field (the field changed).</summary>
        public bool needHighlightServer;

        public GameIntroModel()
        {
        }

        public GameIntroModel(State state, bool needHighlightServer)
        {
            this.state = state;
            this.needHighlightServer = needHighlightServer;
        }

        /// <summary>The intro of a game that starts.</summary>
        public static GameIntroModel Play(bool changeField) => new GameIntroModel(State.Play, changeField);
    }
}
