namespace Common.GameModel.View {
    /// <summary>
    /// The network status banner.
    /// </summary>
    public class NetworkStatusView {
        /// <summary>
        /// Whether the banner shows, and its text.
        /// </summary>
        public class Model {
            public bool Show;
            public string Tip;
        }
    }
}
