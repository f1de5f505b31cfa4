namespace Nornerio.CoreData.Authorization
{
    /// <summary>
    /// The client app a third-party code was issued to; sent by bind name as open-app.
    /// </summary>
    public enum ThirdOauthAppType
    {
    }
}
