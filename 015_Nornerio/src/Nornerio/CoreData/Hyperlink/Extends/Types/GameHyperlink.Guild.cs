using Nornerio.CoreData.Games;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>A hyperlink to a game: its game type.</summary>
    public partial class GameHyperlink : IHyperlink
    {
        public ServerGameType gameType;
    }
}
