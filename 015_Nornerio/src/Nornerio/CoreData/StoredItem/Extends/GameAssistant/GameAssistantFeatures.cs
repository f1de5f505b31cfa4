namespace Nornerio.CoreData.StoredItem.Extends.GameAssistant
{
    /// <summary>The helpers a user may switch on for the cards in hand.</summary>
    public enum GameAssistantFeatures
    {
        None,
        /// <summary>Drag cards into groups in the hand.</summary>
        CardArranger,
        /// <summary>Pick the cards of a hint.</summary>
        PickCard,
        /// <summary>Sort the straight flushes of the hand together.</summary>
        StraightFlush,
        /// <summary>Grey out the cards that cannot be played.</summary>
        InvalidCard,
    }
}

namespace Nornerio.CoreData.StoredItem.Extends.GameAssistant
{
    /// <summary>The user's choice of each hand helper: the feature when on, None when off, null while the user made no choice.</summary>
    public class GameAssistantSettings
    {
        public GameAssistantFeatures? cardArranger;
        public GameAssistantFeatures? pickCard;
        public GameAssistantFeatures? straightFlush;
        public GameAssistantFeatures? invalidCard;
    }
}
