using System;

namespace Components.DataCenter
{
    /// <summary>
    /// The app's state that the parts share (App.database): the signed-in user and what the app is doing.
    /// Partial: each part adds the data it keeps beside these.
    /// </summary>
    public partial class GlobalDataCenter
    {
        private GameStatus _currentGameStatus = GameStatus.Idle;

        /// <summary>The signed-in user's name; null before the first sign-in.</summary>
        public string CurrentUsername { get; set; }

        /// <summary>Setting a different status raises OnAppStatusChanged with it.</summary>
        public GameStatus CurrentGameStatus
        {
            get => _currentGameStatus;
            set
            {
                if (_currentGameStatus == value) return;
                _currentGameStatus = value;
                OnAppStatusChanged?.Invoke(value);
            }
        }

        public event Action<GameStatus> OnAppStatusChanged;
    }
}
