namespace Components.Card.Updater
{
    /// <summary>
    /// What the player may do with another seat's area: pick its cards, see them, see them face up, sort them.
    /// Reset takes back every right given.
    /// </summary>
    public class SwitchRight
    {
        public CardAreaType areaType;
        public int areaIndex;
        public bool canSelect;
        public bool canSee;
        public bool faceUp;
        public bool canSort;
        public bool Reset;

        public SwitchRight()
        {
        }

        public SwitchRight(CardAreaType areaType, int areaIndex, bool canSelect, bool canSee, bool faceUp, bool canSort)
        {
            this.areaType = areaType;
            this.areaIndex = areaIndex;
            this.canSelect = canSelect;
            this.canSee = canSee;
            this.faceUp = faceUp;
            this.canSort = canSort;
        }
    }
}
