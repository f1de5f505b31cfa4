using Common;

namespace PokerGames.SDH.Room.View.SwitchByGameType
{
    /// <summary>Switches the room's objects that differ by game type to the type shown.</summary>
    public class SwitchByGameTypeModel
    {
        public GameType GameType;
    }
}
