namespace Components.Card
{
    /// <summary>A card on the table: the rules engine's card it shows, and how it shows.</summary>
    public partial interface ICardObject
    {
        object CardContext { get; }

        CardColor ColorMode { get; set; }
    }
}
