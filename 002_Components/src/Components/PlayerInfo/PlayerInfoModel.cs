using GameBase;

namespace Components.PlayerInfo
{
    /// <summary>The info panel of a seat's player.</summary>
    public class PlayerInfoModel
    {
        public TSeatType seat;
        public Common.GameModel.PlayerModel player;
    }
}
