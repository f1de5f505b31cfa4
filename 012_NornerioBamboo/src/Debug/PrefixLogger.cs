namespace Nornerio.Bamboo.Debug
{
	public static class PrefixLoggerExtension
	{
		/// <summary>
		/// A logger that writes each message after prefix and a space; a null logger gives null, so callers'
		/// ?.Log stays silent.
		/// </summary>
		public static ILogger WithPrefix(this ILogger logger, string prefix)
		{
			return logger == null ? null : new PrefixLogger(logger, prefix);
		}

		private sealed class PrefixLogger : ILogger
		{
			private readonly ILogger _logger;
			private readonly string _prefix;

			public PrefixLogger(ILogger logger, string prefix)
			{
				_logger = logger;
				_prefix = prefix;
			}

			public void Log(string message)
			{
				_logger.Log(_prefix + " " + message);
			}
		}
	}
}
