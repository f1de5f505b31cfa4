using System.Linq;
using Nornerio.Bamboo.UniReport;

public static class UniReportExtension
{
    /// <summary>
    /// Counts one statistics event: its name and values as the metric's path.
    /// </summary>
    public static void ReportStatisticsEvent(this UniReport report, string name, params string[] values) =>
        report.Report(new[] { name }.Concat(values));
}
