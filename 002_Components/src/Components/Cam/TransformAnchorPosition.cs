namespace Components.Cam
{
    /// <summary>The point of a viewport rect that TransformAnchorsAdapter anchors an element to.</summary>
    public enum TransformAnchorPosition
    {
        Middle,
        Up,
        Left,
        Down,
        Right,
        UpLeft,
        UpRight,
        DownLeft,
        DownRight,
    }
}
