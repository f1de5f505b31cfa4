/*
 * Exception tagged with a Type value, whose only member is CancelSetNewPassword, plus an optional
 * base message.
 */
using System;


namespace Components.ResetPassword
{
    public class ResetPasswordException : Exception
    {
        public enum Type
        {
            CancelSetNewPassword,
        }

        public Type ExceptionType { get; }

        public ResetPasswordException(Type type, string message = null) : base(message)
        {
            ExceptionType = type;
        }
    }
}
