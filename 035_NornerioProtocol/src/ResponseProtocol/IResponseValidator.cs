namespace Nornerio.Protocol.ResponseProtocol
{
    /// <summary>
    /// Marks a request that checks its own response; see IHttpResponseValidator and
    /// IHttpResponseValidatorWithParser.
    /// </summary>
    public interface IResponseValidator
    {
    }
}
