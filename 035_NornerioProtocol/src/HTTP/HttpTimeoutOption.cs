/*
 * Holds a connection timeout and an overall timeout as TimeSpans. They are given either directly
 * or as millisecond counts.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Nornerio.Protocol.HTTP
{
    [ExcludeFromCodeCoverage]
    public class HttpTimeoutOption
    {
        public TimeSpan connectTimeout { get; set; }
        public TimeSpan timeout { get; set; }
        
        public HttpTimeoutOption(TimeSpan connectTimeout, TimeSpan timeout)
        {
            this.connectTimeout = connectTimeout;
            this.timeout = timeout;
        }
        
        /// <summary>
        /// Millisecond counts are converted by TimeSpan.FromMilliseconds. For example, 5000 and
        /// 30000 become 5 and 30 seconds.
        /// </summary>
        public HttpTimeoutOption(int connectTimeoutMs, int timeoutMs)
        {
            this.connectTimeout = TimeSpan.FromMilliseconds(connectTimeoutMs);
            this.timeout = TimeSpan.FromMilliseconds(timeoutMs);
        }
    }
}
