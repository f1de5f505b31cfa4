/*
 * Reporting contract for metrics named by a hierarchy path, severity-tagged log lines and user
 * feedback.
 */
using System.Collections.Generic;

namespace Nornerio.Bamboo.UniReport
{
	public interface IReporter
	{
		void Report(IEnumerable<string> hierarchyMetric, float value);
		void Log(string log, Severity severity);
		void UserFeedback(UserFeadback feadback);
	}
	
	public enum Severity
	{
		Undefined,
		Debug,
		Info,
		Warning,
		Error,
		Critical
	}
}
