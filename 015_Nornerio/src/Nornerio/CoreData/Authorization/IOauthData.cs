namespace Nornerio.CoreData.Authorization
{
    /// <summary>
    /// A provider's token info, read by OauthDataHelper.
    /// </summary>
    public interface IOauthData
    {
    }
}
