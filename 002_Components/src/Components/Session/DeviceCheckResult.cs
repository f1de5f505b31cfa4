namespace Components.Session
{
    /// <summary>
    /// The result of a check of the device; the client data names it and nothing in the build makes one yet.
    /// </summary>
    public class DeviceCheckResult
    {
    }
}
