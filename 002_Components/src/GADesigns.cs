/// <summary>
/// The names of the analytics events.
/// </summary>
public static class GADesigns
{
    public const string ServerEventSubcribe = "ServerEventSubcribe";
}
