namespace Nornerio.Protocol.ResponseProtocol
{
    /// <summary>
    /// The response body is parsed straight into T by the parser matching the request's accept
    /// type.
    /// </summary>
    public interface ITypedDataResponse<T> : IResponseType<T>
    {
    }
}
