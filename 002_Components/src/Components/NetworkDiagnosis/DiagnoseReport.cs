using System;
using System.Collections.Generic;
using System.Linq;

namespace Components.NetworkDiagnosis {
    /// <summary>
    /// What a diagnosis found: each task's result and the extra name/value pairs it was run with; Text is what
    /// goes to the report server.
    /// </summary>
    public class DiagnoseReport {
        public class Result {
            public DiagnoseTask Task;
            public bool Succeed;
            /// <summary>One line per check that ran.</summary>
            public List<string> Details = new List<string>();
        }

        public DateTime Time = DateTime.Now;
        public List<Result> Results = new List<Result>();
        public List<(string name, string value)> AdditionInfos = new List<(string name, string value)>();

        public bool AllSucceed => Results.All(r => r.Succeed);

        public string Text => string.Join("\n",
            new[] { $"time: {Time:yyyy-MM-dd HH:mm:ss}" }
                .Concat(AdditionInfos.Select(i => $"{i.name}: {i.value}"))
                .Concat(Results.SelectMany(r =>
                    new[] { $"[{(r.Succeed ? "ok" : "failed")}] {r.Task.Name} {r.Task.Target} {r.Task.Type}" }
                        .Concat(r.Details.Select(d => "  " + d)))));
    }
}
