using System.Linq;

/// <summary>
/// Behaviour analytics: each event is a design name and its values, counted through App.uniReport.
/// </summary>
public class GA
{
    public static void Report(string design, params string[] values) =>
        App.uniReport?.Report(new[] { design }.Concat(values));
}
