/*
 * Sends one transport request and asynchronously yields its response.
 */
using System.Threading.Tasks;

namespace Nornerio.Protocol.HTTP
{
    public delegate Task<IHttpResponse> HttpRequire(IHttpRequest request);
}
