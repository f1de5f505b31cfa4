namespace Components.User
{
    public partial class UserData
    {
        /// <summary>How often the properties came from the server; 0 until they come.</summary>
        public int UserInfoVersion { get; internal set; }
    }
}
