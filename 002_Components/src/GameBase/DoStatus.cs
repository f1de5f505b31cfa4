namespace GameBase
{
    /// <summary>How far a thing done got; the parts that tell it add the steps.</summary>
    public enum DoStatus
    {
    }
}
