/*
 * Holds a received status code and raw body bytes for the validators, which read the status and,
 * for non-5xx errors, decode the body as UTF-8.
 */
using System.Diagnostics.CodeAnalysis;

namespace Nornerio.Protocol.HTTP
{
    [ExcludeFromCodeCoverage]    
    public class HttpResponse : IHttpResponse
    {
        private readonly int _statusCode;
        private readonly byte[] _contents;
        
        public HttpResponse(int statusCode, byte[] contents)
        {
            _statusCode = statusCode;
            _contents = contents;
        }

        public int GetStatusCode()
        {
            return _statusCode;
        }

        public byte[] GetContent()
        {
            return _contents;
        }
    }
}
