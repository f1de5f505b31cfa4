using System.Linq;
using GameAnalyticsSDK;

/// <summary>
/// The app's analytics: each report is a design event named by its design and values, joined by ':'.
/// The areas derive their report helpers from it.
/// </summary>
public partial class GA
{
    public static void Report(string design, params string[] values) =>
        GameAnalytics.NewDesignEvent(string.Join(":", new[] { design }.Concat(values)));

    public static void Report(string design, float value) => GameAnalytics.NewDesignEvent(design, value);
}
