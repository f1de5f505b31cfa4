namespace Components.DataCenter
{
    /// <summary>
    /// Fetches from the servers what App.database lacks (App.dataUpdater). Partial: the fetches are in the
    /// files beside this one, each with the part that needs it.
    /// </summary>
    public partial class DataBaseUpdater
    {
    }
}
