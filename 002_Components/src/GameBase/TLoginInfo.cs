namespace GameBase
{
    /// <summary>What a server login sends: the user and the MD5 of the password.</summary>
    public partial class TLoginInfo
    {
        public string userName;
        public string PasswordMD5;
    }

    /// <summary>A login's outcome; 0, the default, is none of them.</summary>
    public enum TLoginResult
    {
        lrSuccess = 1,
        lrMustResetPassword,
        lrUnregister,
        lrEmptyAvatar,
    }
}
