/*
 * Settings for one network diagnosis run: background and rerun flags, its tasks, extra name/value
 * info and a report handler.
 */
namespace Components.NetworkDiagnosis {
    using System;
    using System.Collections.Generic;

    public class NetworkDiagnoseTopic {
        public bool Background = false;
        public bool RunNew = false;
        public DiagnoseTask[] Tasks;
        public IEnumerable<(string name, string value)> AdditionInfos;
        public Action<DiagnoseReport> Handler;
    }
}
