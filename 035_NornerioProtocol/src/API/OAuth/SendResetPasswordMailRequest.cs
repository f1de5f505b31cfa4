using System;
using System.Collections.Generic;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;

namespace Nornerio.Protocol.API.OAuth
{
    /// <summary>
    /// Asks for a mail with a link that resets the password of the account of the mail address, guarded by an
    /// image code; no token. The reply names the account when the mail went out (bound), else says why not.
    /// </summary>
    public class SendResetPasswordMailRequest : AOAuthRequest, ITypedDataResponse<BindResult>
    {
        public SendResetPasswordMailRequest(string rootUrl, string mail, string imageKey, string imageCode)
            : base(new Uri(rootUrl + "/send-reset-mail"),
                   new Dictionary<string, string>
                   {
                       {"mail", mail},
                       {"image-key", imageKey},
                       {"image-code", imageCode},
                   },
                   HttpMethod.Get,
                   null,
                   ContentType.Undefined,
                   null,
                   AcceptType.Json)
        { }
    }
}
