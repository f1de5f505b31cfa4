using System;
using PokerGames.Common.GameAssistant;

namespace Components.Card
{
    /// <summary>
    /// What the player may do with the cards of an area: pick cards (canSelect), pass (canPass), or nothing
    /// (banInteract). newAdvisor gives the next hint's cards; newValidator says whether picked cards may be
    /// played; cardObjSelector plays the picked cards (none to pass). The assistant marks the area's cards.
    /// Cards are the rules engine's cards.
    /// </summary>
    public class CardSelectModel
    {
        public CardAreaType cardArea;
        public int cardAreaIndex;
        public CardAction action;
        public bool canSelect;
        public bool canPass;
        public bool banInteract;
        public Func<object[]> newAdvisor;
        public Func<object[], bool> newValidator;
        public Action<object[]> cardObjSelector;
        public ICardAssistant cardAssistant;
    }
}
