namespace Nornerio.CoreData.Pattern
{
    /// <summary>
    /// Whether a bound member must be pulled from the server.
    /// </summary>
    public enum PullGroup
    {
        Optional
    }
}
