namespace Components.WorldInput
{
    /// <summary>
    /// Hears each frame what the pointer is over in its layer.
    /// </summary>
    public interface IHoverListener
    {
        /// <summary>The hovered listener's object, or null for none.</summary>
        void OnHover(IHoverListener hovered);
    }
}
