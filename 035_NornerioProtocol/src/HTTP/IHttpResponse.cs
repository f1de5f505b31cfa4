/*
 * Response view used by validators: the status code and the raw body bytes.
 */
namespace Nornerio.Protocol.HTTP
{
    public interface IHttpResponse
    {
        int GetStatusCode();
        byte[] GetContent();
    }
}
