namespace Components.Prop
{
    /// <summary>The effect of a prop used; the prop part fills it.</summary>
    public partial class PropUseEffect
    {
    }
}
