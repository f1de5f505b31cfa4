namespace GameBase
{
    public partial class TLoginInfo
    {
        /// <summary>A login of the user with the password's MD5 given as it is.</summary>
        public static TLoginInfo BuildWithPwdMD5(string userName, string passwordMD5)
        {
            return new TLoginInfo { userName = userName, PasswordMD5 = passwordMD5 };
        }
    }
}
