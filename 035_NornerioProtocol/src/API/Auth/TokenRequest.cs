/*
 * Requests an auth token with a form-encoded POST to the root URL plus a path taken from the token
 * request's type, using the body the token request builds. The response is typed as a string.
 * Validate returns null for status 200, and for any other status it returns an
 * AuthFailedException. Which status-to-reason mapping is used depends on whether the request is
 * the LinQuick type.
 */
using System;
using System.Text;
using Nornerio.CoreData.Authorization;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;
using Nornerio.Protocol.RestfulAPI;

namespace Nornerio.Protocol.API.Auth
{
    public class TokenRequest : ARestfulRequest, ITypedDataResponse<string>, IHttpResponseValidator
    {
        /// <summary>
        /// Kept after construction because Validate needs the request type to pick the error
        /// mapping.
        /// </summary>
        private readonly ITokenRequest _tokenRequest;
        /// <summary>
        /// The root URL and path are joined with a literal "/", so a root URL that already ends in
        /// "/" yields a double slash.
        /// </summary>
        public TokenRequest(string rootUrl,ITokenRequest tr)
            : base(new Uri(rootUrl + "/" + tr.Type().ToUriPath()),
                   null,
                   HttpMethod.Post,
                   tr.BuildPostStr(),
                   ContentType.FormUrlEncoded,
                   null,
                   AcceptType.Undefined)
        {
            _tokenRequest = tr;
        }

        public Exception Validate(IHttpResponse response)
        {
            var status = response.GetStatusCode();
            // Only exactly 200 counts as success, so another 2xx status such as 204 is mapped to a
            // reason, which is Unknown in both mappings.
            if (status != 200)
            {
                // A null body becomes an empty array, so the message is an empty string instead of
                // the decode throwing.
                var errorMessage = Encoding.UTF8.GetString(response.GetContent() ?? Array.Empty<byte>());
                if (_tokenRequest.Type() == TokenRequestType.LinQuick)
                {
                    return new AuthFailedException(GetThirdAuthErrorFromStatus(status), errorMessage, status);
                }

                return new AuthFailedException(GetErrorFromStatus(status), errorMessage, status);
            }

            return null;
        }

        /// <summary>
        /// Password-login mapping: 400 gives UserNameOrPasswordEmpty, 401 gives
        /// UserNameOrPasswordWrong and 423 gives TryOutOfLimit; anything else, such as 500, gives
        /// Unknown.
        /// </summary>
        private static ErrorReason GetErrorFromStatus(int statusCode)
        {
            switch (statusCode)
            {
                case 400:
                    return ErrorReason.UserNameOrPasswordEmpty;
                case 401:
                    return ErrorReason.UserNameOrPasswordWrong;
                case 423:
                    return ErrorReason.TryOutOfLimit;
                default:
                    return ErrorReason.Unknown;
            }
        }

        /// <summary>
        /// Third-party mapping: only 401 gives ThirdAuthFailed. A 400 gives Unknown here, although
        /// the password mapping would give UserNameOrPasswordEmpty.
        /// </summary>
        private static ErrorReason GetThirdAuthErrorFromStatus(int statusCode)
        {
            if (statusCode == 401)
                return ErrorReason.ThirdAuthFailed;

            return ErrorReason.Unknown;
        }
    }
}
