using Nornerio.Bamboo.Debug;

namespace Plugins.Utils
{
    /// <summary>Loggers of a part.</summary>
    public static class LoggerExtend
    {
        sealed class Prefixed : ILogger
        {
            public ILogger Inner;
            public string Prefix;

            public void Log(string message) => Inner.Log(Prefix + " " + message);
        }

        /// <summary>
        /// The logger writing each line after the prefix and a space; none for no logger, so callers' ?.Log stays
        /// silent.
        /// </summary>
        public static ILogger WithPrefix(this ILogger logger, string prefix) => logger == null ? null : new Prefixed { Inner = logger, Prefix = prefix };
    }
}
