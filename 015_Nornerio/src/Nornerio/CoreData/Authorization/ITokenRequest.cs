namespace Nornerio.CoreData.Authorization
{
    /// <summary>
    /// Credentials for a token login: the login kind and the form body to post.
    /// </summary>
    public interface ITokenRequest
    {
        TokenRequestType Type();
        string BuildPostStr();
    }
}
