using System;
using System.Text;
using System.Threading.Tasks;
using Nornerio.Bamboo.Parsers;
using Nornerio.CoreData.Pattern.Extends;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.PullAPI;
using Nornerio.Protocol.ResponseProtocol;
using Nornerio.Protocol.RestfulAPI;

namespace Nornerio.Protocol
{
    /// <summary>
    /// Sends a pull or restful request through the transport, lets the request validate the
    /// response (one without a validator accepts only status 200), then reads the body as the
    /// request's response type with the parser for its accept type (EDN, otherwise JSON).
    /// </summary>
    public class RequestExecutor
    {
        private readonly HttpRequire _require;
        private readonly IJsonParser _jsonParser;
        private readonly IEdnParser _ednParser;

        public RequestExecutor(HttpRequire require, IJsonParser jsonParser, IEdnParser ednParser)
        {
            _require = require;
            _jsonParser = jsonParser;
            _ednParser = ednParser;
        }

        /// <summary>
        /// Fails with the transport's exception, the validator's exception, or
        /// ParseErrorException when the body is not a T.
        /// </summary>
        public async Task<T> Execute<T>(IResponseType<T> request)
        {
            IHttpRequest httpRequest;
            AcceptType acceptType;
            switch (request)
            {
                case IPullRequest pull:
                    httpRequest = pull.ToHttpRequest();
                    acceptType = pull.AcceptType;
                    break;
                case IRestfulRequest restful:
                    httpRequest = restful.ToHttpRequest();
                    acceptType = restful.AcceptType;
                    break;
                default:
                    throw new ArgumentException($"{request} is neither a pull nor a restful request", nameof(request));
            }

            IParser parser = acceptType == AcceptType.Edn ? (IParser) _ednParser : _jsonParser;
            var response = await _require(httpRequest);
            var error = request switch
            {
                IHttpResponseValidator validator => validator.Validate(response),
                IHttpResponseValidatorWithParser validator => validator.Validate(response, parser),
                _ => ResponseValidationFailedException.BuildWhenStatusCodeNot200(response)
            };
            if (error != null)
            {
                throw error;
            }

            var body = Encoding.UTF8.GetString(response.GetContent() ?? Array.Empty<byte>());
            if (request is IDynamicDataResponse<T> dynamicResponse)
            {
                return dynamicResponse.Parse(parser, body);
            }

            if (parser.TryParse<T>(body, out var result))
            {
                return result;
            }

            throw new ParseErrorException(null, typeof(T), body, "can not parse the response");
        }
    }
}
