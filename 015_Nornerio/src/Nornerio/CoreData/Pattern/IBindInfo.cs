namespace Nornerio.CoreData.Pattern
{
    /// <summary>
    /// Implemented by attributes that name a member in the wire data; parsers find them with
    /// GetCustomAttributes(typeof(IBindInfo)).
    /// </summary>
    public interface IBindInfo
    {
        string GetBindName();
        /// <summary>
        /// The value a member takes when the data lacks it; null leaves the member as it is.
        /// </summary>
        object GetDefaultValue();
        PullGroup GetPullGroup();
    }
}
