/*
 * HTTP verbs available to requests; Get is the default (0).
 */
namespace Nornerio.Protocol.HTTP
{
    public enum HttpMethod
    {
        Get = 0,
        Post,
        Put
    }
}
