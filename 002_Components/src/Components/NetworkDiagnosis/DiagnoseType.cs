using System;

namespace Components.NetworkDiagnosis {
    /// <summary>
    /// The checks of a diagnosis task, combined as flags; Default is a ping.
    /// </summary>
    [Flags]
    public enum DiagnoseType {
        Default = 0,
        Ping = 1,
        TraceRoute = 2,
        TcpConnect = 4,
    }
}
