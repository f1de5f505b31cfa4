/*
 * Holds the response shapes for bind and unbind calls; each field is matched to the wire key named
 * in its CommField attribute.
 */
using Nornerio.CoreData.Authorization;
using Nornerio.CoreData.Pattern;

namespace Nornerio.Protocol.API.OAuth
{
    public struct BindResult
    {
        /// <summary>
        /// The "message" key feeds ErrorMessage in both BindResult and UnbindResult.
        /// </summary>
        [CommField("bound")] public bool IsBound;
        [CommField("message")] public string ErrorMessage;

        [CommField("username")] public string AccountName;
        [CommField("provider")] public ThirdOauthType ThirdType;
        /// <summary>
        /// A nested object rather than a plain string; see BindPhoneData.
        /// </summary>
        [CommField("phone")] public BindPhoneData PhoneNumber;
        [CommField("user-id")] public string UserId;
        [CommField("openid")] public string OpenId;
        [CommField("unionid")] public string UnionId;
    }

    public struct UnbindResult
    {
        [CommField("result")] public bool Result;
        [CommField("error-type")] public string ErrorType;
        [CommField("message")] public string ErrorMessage;
    }
}
