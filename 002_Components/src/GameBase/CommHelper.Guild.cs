using System;

namespace GameBase
{
    public static partial class CommHelper
    {
        /// <summary>Gives register each response type nested in T (those that CheckRespType accepts).</summary>
        public static void ForeachResponse<T>(Action<Type> register)
        {
            foreach (var type in typeof(T).GetNestedTypes())
            {
                if (typeof(IResponse).IsAssignableFrom(type) && CheckRespType(type))
                    register(type);
            }
        }
    }
}
