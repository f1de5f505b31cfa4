using System;
using System.Collections.Generic;
using System.Reflection;

namespace GameBase
{
    /// <summary>Parses messages into their response types and reads the types' headers.</summary>
    public static partial class CommHelper
    {
        /// <summary>The response T parsed from a message; T's default when parsing fails.</summary>
        public static T Parse<T>(List<string> strList, long receivedTimeTicks) where T : IResponse
        {
            return Parse(typeof(T), strList, receivedTimeTicks) is T msg ? msg : default(T);
        }

        /// <summary>A new response of the type, parsed from a message; null, logged, when that fails.</summary>
        public static object Parse(Type type, List<string> strList, long receivedTimeTicks)
        {
            try
            {
                var msg = (IResponse)Activator.CreateInstance(type);
                msg.Parse(strList, receivedTimeTicks);
                return msg;
            }
            catch (Exception e)
            {
                DebugWrapper.LogException(e);
                return null;
            }
        }

        /// <summary>Whether instances of the type can be made and parsed as responses; logs why not.</summary>
        public static bool CheckRespType(Type type)
        {
            if (type != null && typeof(IResponse).IsAssignableFrom(type) && !type.IsAbstract
                && (type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null))
            {
                return true;
            }
            DebugWrapper.LogErrorFormat("'{0}' is not a response type that can be parsed", type?.FullName);
            return false;
        }

        /// <summary>The header of the type's messages (its CommHeader attribute); null without one.</summary>
        public static string FetchHeader(Type type)
        {
            return type.GetCustomAttribute<CommHeaderAttribute>()?.Header;
        }
    }
}
