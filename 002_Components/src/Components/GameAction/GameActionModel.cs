using Nornerio.CoreData.StoredItem.Extends.GameAction;

namespace Components.GameAction
{
    /// <summary>A game action to play at a scene of the game, with the data of the play it comes with.</summary>
    public class GameActionModel<T>
    {
        public StoredGameActionScene Scene;
        public GameAction Action;
        public T Data;
    }
}
