namespace Components.Extend
{
    /// <summary>How the user signed in; the sign-in part adds the kinds.</summary>
    public enum LoginUserType
    {
    }

    /// <summary>The network the device is on; the sign-in part adds the kinds.</summary>
    public enum NetworkType
    {
    }
}
