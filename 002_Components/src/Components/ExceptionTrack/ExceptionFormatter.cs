/*
 * Maps an exception to a message for the player. Network and validation failures get fixed texts,
 * and error responses get the server's own message. Auth failures get their message, or a fixed
 * text when it is empty. Anything else gets a prefix plus its message.
 */
using System;
using Nornerio.Protocol.API.Auth;
using Nornerio.Protocol.HTTP;
using Nornerio.Protocol.ResponseProtocol;

namespace Components.ExceptionTrack
{
    /// <summary>
    /// Says what went wrong in words for the player.
    /// </summary>
    public static class ExceptionFormatter
    {
        public static string ToUserFriendlyString(Exception exception) => exception switch
        {
            NetworkException _ => "网络异常，请稍候再试",
            AuthFailedException auth => string.IsNullOrEmpty(auth.Message) ? "认证失败" : auth.Message,
            ErrorRespException resp => resp.Message,
            ResponseValidationFailedException _ => "服务器异常，请稍候再试",
            _ => "出错了：" + exception.Message,
        };
    }
}
