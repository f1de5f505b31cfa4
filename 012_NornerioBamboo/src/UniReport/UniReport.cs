/*
 * Fans out metrics, logs and user feedback to registered reporters, and implements IReporter
 * itself so it can stand where a single reporter is expected. Reporters are called in registration
 * order. Any exception a reporter throws is written to the console and swallowed, so one failing
 * reporter does not stop the rest. ReportFileInfo and UserFeadback carry the feedback text and
 * attached files.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Nornerio.Bamboo.UniReport
{
	public class ReportFileInfo
	{
		public byte[] contentBytes;
		public int byteLenth;
		public string fileName;
	}

	public class UserFeadback
	{
		public string contacts;
		public string title;
		public string description;
		public IEnumerable<ReportFileInfo> files;
	}

	public class UniReport : IReporter
	{
		public void Register(IReporter reporter)
		{
			// Contains uses equality, so registering the same reporter twice throws instead of
			// doubling its calls.
			if (_reporters.Contains(reporter))
			{
				throw new Exception(string.Format("{0} already register", reporter));
			}
			_reporters.Add(reporter);
		}

		public IEnumerable<IReporter> GetReporters()
		{
			// Returns the live list, so reporters registered later also appear through this
			// result.
			return _reporters;
		}

		/// <summary>
		/// Counts one occurrence of the metric.
		/// </summary>
		public void Report(IEnumerable<string> hierarchyMetric)
		{
			Report(hierarchyMetric, 1);
		}

		public void Report(IEnumerable<string> hierarchyMetric, float value)
		{
			_reporters.ForEach(r => {
				try
				{
					r.Report(hierarchyMetric, value);
				}
				catch(Exception e)
				{
					Console.WriteLine(e);
				}
			});
		}


		public void Log(string log, Severity severity)
		{
			_reporters.ForEach(r => {
				try
				{
					r.Log(log, severity);
				}
				catch (Exception e)
				{
					Console.WriteLine(e);
				}
			});
		}

		public void UserFeedback(UserFeadback feadback)
		{
			_reporters.ForEach(r => {
				try
				{
					r.UserFeedback(feadback);
				}
				catch (Exception e)
				{
					Console.WriteLine(e);
				}
			});
		}

		private readonly List<IReporter> _reporters = new List<IReporter>();
	}
}
