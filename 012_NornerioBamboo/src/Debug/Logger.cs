/*
 * Bundles an exception logger and three message loggers by level; the parsers reach them through
 * ?. so any may stay unset.
 */
using System;
using System.Runtime.CompilerServices;

namespace Nornerio.Bamboo.Debug
{
	public class Logger
	{
		public IExceptionLogger Exception { get; set; }
		public ILogger Error { get; set; }
		public ILogger Warning { get; set; }
		public ILogger Info { get; set; }
	}

	public interface IExceptionLogger
	{
		void Log(Exception exception);
	}

	public interface ILogger
	{
		void Log(string message);
	}
}
