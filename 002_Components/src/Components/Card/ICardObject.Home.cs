namespace Components.Card
{
    /// <summary>A card of the table; the cards' part gives it its members.</summary>
    public partial interface ICardObject
    {
    }
}
