using System;
using Components.DataCenter;
using Components.User;
using Nornerio.CoreData.StoredItem.Extends.GameAssistant;
using Nornerio.CoreData.User;

namespace PokerGames.Common.GameAssistant
{
    /// <summary>
    /// The hand's helpers the user has switched on. A user's choice of a helper is null while the user has made
    /// none, which leaves the helper on.
    /// </summary>
    public static class GameAssistantFactory
    {
        /// <summary>The user's choice of sorting straight flushes together.</summary>
        public static GameAssistantFeatures? GetStraightFlushAssistant(UserPropInfo info) => info?.assistants?.straightFlush;

        /// <summary>The user's choice of hints picking cards.</summary>
        public static GameAssistantFeatures? GetPickCardAssistant(UserPropInfo info) => info?.assistants?.pickCard;

        /// <summary>The user's choice of dragging cards into groups.</summary>
        public static GameAssistantFeatures? GetCardArrangerAssistant(UserPropInfo info) => info?.assistants?.cardArranger;

        /// <summary>Shows every card as it is.</summary>
        public static readonly ICardAssistant ResetCardStatusAssistant = new ResetCardAssistant();

        /// <summary>
        /// The card helper of the user: greying the cards that cannot be played unless the user switched it off,
        /// set up by configure.
        /// </summary>
        public static ICardAssistant BuildCardAssistant(UserData user, GlobalDataCenter db, Func<ICardAssistant, ICardAssistant> configure)
        {
            var invalidCard = user?.UserInfo?.assistants?.invalidCard;
            ICardAssistant assistant = invalidCard == null || invalidCard == GameAssistantFeatures.InvalidCard
                ? new InvalidCardAssistant()
                : ResetCardStatusAssistant;
            return configure == null ? assistant : configure(assistant);
        }
    }
}
