/*
 * Converts between DateTime values and milliseconds since the Unix epoch, measuring both ways in
 * UTC.
 */
using System;

namespace Nornerio.Bamboo
{
	public static class EpochTime
	{
		static readonly DateTime origin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		public static long ToEpochTime(this DateTime date)
		{
			// Local and unspecified times are first converted to UTC, and the cast drops any
			// fraction of a millisecond.
			return (long)(date.ToUniversalTime() - origin).TotalMilliseconds;
		}

		public static DateTime ToUtcDateTime(long timestamp)
		{
			return origin.AddMilliseconds(timestamp);
		}
	}
}
