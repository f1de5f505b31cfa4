namespace Nornerio.CoreData.Authorization
{
    /// <summary>
    /// The reply to an SMS verify-code request; only its status matters.
    /// </summary>
    public class OauthResult
    {
    }
}
