namespace Common
{
    /// <summary>Shows or hides the simple view of an id (e.g. the partner's-hand hint).</summary>
    public class SimpleIdViewModel
    {
        public string ViewId;
        public bool IsActive;
    }
}
