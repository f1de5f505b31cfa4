namespace Nornerio.Protocol.ResponseProtocol
{
    /// <summary>
    /// Marks a request whose response body is read as T.
    /// </summary>
    public interface IResponseType<T>
    {
    }
}
