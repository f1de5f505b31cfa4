namespace Components.NetworkDiagnosis {
    /// <summary>
    /// One check of a diagnosis: its name, the host (name or address) it checks, how, and the port a TCP connect
    /// goes to (443 when none is set).
    /// </summary>
    public struct DiagnoseTask {
        public string Name;
        public string Target;
        public DiagnoseType Type;
        public int Port;
    }
}
