/*
 * Wraps a non-200 HTTP response as an exception. For client-side statuses it parses the body into
 * an ErrorResp and picks the most specific message available.
 */
using System;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.CoreData.SystemContext;
using Nornerio.Protocol.HTTP;

namespace Nornerio.Protocol.ResponseProtocol
{
    public class ErrorRespException : Exception
    {
        public static ErrorRespException BuildWhenStatusCodeNot200(IHttpResponse response, IParser parser)
        {
            // Only exactly 200 counts as success; every other status, such as 204 or 404, yields
            // an exception.
            if (response.GetStatusCode() != 200)
            {
                return new ErrorRespException(response, parser);
            }

            return null;
        }

        public ErrorRespException(IHttpResponse response, IParser parser)
        {
            statusCode = response.GetStatusCode();

            // At status 500 or above, the body is not parsed, so resp stays null and Message uses
            // the fixed server-error text.
            if (HasServerError)
            {
                return;
            }
            
            var rawContent = response.GetContent();
            if (rawContent != null)
            {
                var content = System.Text.Encoding.UTF8.GetString(rawContent);
                // The parse result goes directly into the readonly resp field. A failed parse or a
                // null body leaves resp as whatever TryParse wrote, or null.
                parser.TryParse(content, out resp);
            }
        }
        
        public readonly int statusCode;
        public readonly ErrorResp resp;
        public bool HasServerError => statusCode >= 500;

        /// <summary>
        /// For status 500 or above, the message is built from the status code alone. Otherwise it
        /// tries errorTip, then errorMsg, then a generic text with the code; for example, a 404
        /// with no body falls back to that generic text.
        /// </summary>
        public override string Message => HasServerError
            ? $"服务器{statusCode}异常"
            : resp?.errorTip ?? resp?.errorMsg ?? $"{statusCode}错误";
    }
}
