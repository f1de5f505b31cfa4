namespace Components.Prop
{
    /// <summary>
    /// The purchases of props. Partial: the pay verification opener holds one and calls nothing on it.
    /// </summary>
    public partial class PropBuyCtrler : SubCtrler
    {
    }
}
