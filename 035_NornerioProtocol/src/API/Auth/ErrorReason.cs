/*
 * Failure reasons that TokenRequest derives from a non-200 HTTP status.
 */
namespace Nornerio.Protocol.API.Auth
{
    public enum ErrorReason
    {
        UserNameOrPasswordWrong = 0,
        UserNameOrPasswordEmpty,
        TryOutOfLimit,
        ThirdAuthFailed,
        Unknown
    }
}
