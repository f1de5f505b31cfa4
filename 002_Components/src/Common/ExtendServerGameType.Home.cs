using Nornerio.CoreData.Games;

namespace Common
{
    public static partial class ExtendServerGameType
    {
        /// <summary>The game's name for the player.</summary>
        public static string ToFriendlyName(this ServerGameType type)
        {
            switch (type)
            {
                case ServerGameType.bigtwo: return "锄大地";
                case ServerGameType.gd: return "掼蛋";
                default: return type.ToString();
            }
        }
    }
}
