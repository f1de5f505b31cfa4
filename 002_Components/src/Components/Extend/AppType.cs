using Nornerio.CoreData.Pattern;

namespace Components.Extend
{
    /// <summary>
    /// What app this is; the bind name is how the server's events name it.
    /// </summary>
    public enum AppType
    {
        [CommField("app-type/integrated")] Integrated,
    }
}
