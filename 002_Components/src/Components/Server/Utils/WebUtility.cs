namespace Components.Server.Utils
{
    /// <summary>Helpers of web addresses; the server part adds them.</summary>
    public static partial class WebUtility
    {
    }
}
