namespace Nornerio.CoreData.SystemContext
{
    /// <summary>
    /// The body of an error response, bound by member name; errorTip is the text for the user.
    /// </summary>
    public class ErrorResp
    {
        public string errorTip;
        public string errorMsg;
    }
}
