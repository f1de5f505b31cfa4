namespace Components.Card
{
    /// <summary>
    /// The table's card areas, each per view seat: the deck cards are dealt from, the hands, the cards out on
    /// the table, the discarded, and hands shown face up at the end.
    /// </summary>
    public enum CardAreaType
    {
        Init,
        Hand,
        Out,
        Discard,
        HandShow,
    }

    /// <summary>What a card move does: deal cards, play them out, or clear them off the table.</summary>
    public enum CardAction
    {
        Out,
        Deal,
        DisCard,
    }

    /// <summary>How a card shows: as it is, dimmed (only to look at), marked, or greyed (cannot be played).</summary>
    public enum CardColor
    {
        Normal,
        Lowlight,
        Highlight,
        Invalid,
    }
}
