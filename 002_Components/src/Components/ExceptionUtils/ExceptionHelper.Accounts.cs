using System;

namespace Components.ExceptionUtils
{
    public static partial class ExceptionHelper
    {
        /// <summary>The work's result; a failure is logged and gives the default.</summary>
        public static T SafeInvoke<T>(Func<T> work)
        {
            try
            {
                return work();
            }
            catch (Exception e)
            {
                e.LogException();
                return default;
            }
        }
    }
}
