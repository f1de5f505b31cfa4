using clojure.lang;

namespace Components.Card
{
    /// <summary>
    /// Wild cards of an area played as other cards (replaces: the wild card -> the card it stands for): marked,
    /// and with changeValue shown as the cards they stand for.
    /// </summary>
    public class CardReplaceModel
    {
        public CardAreaType areaType;
        public int areaIndex;
        public IPersistentMap replaces;
        public bool inGameHistory;
        public bool changeValue;
        public bool playFx;
    }
}
