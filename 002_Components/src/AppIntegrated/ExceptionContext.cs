using System;
using clojure.lang;

namespace AppIntegrated
{
    /// <summary>Reports the failures of the work the client system's data drives.</summary>
    public static class ExceptionContext
    {
        /// <summary>Logs the failure, with the data of a Clojure ex-info.</summary>
        public static void LogCljException(Exception e)
        {
            if (e is ExceptionInfo info)
                DebugWrapper.LogExceptionWithExtraMessage(e, RT.printString(info.getData()));
            else
                DebugWrapper.LogException(e);
        }
    }
}
