using System.Security.Cryptography;
using System.Text;

namespace GameBase
{
    public static class MD5Standard
    {
        /// <summary>The 16-character MD5 of the UTF-8 text: the middle 16 of the 32 lower-case hex digits.</summary>
        public static string GetHashString16(string value)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value));
                var hex = new StringBuilder(32);
                foreach (var b in hash) hex.Append(b.ToString("x2"));
                return hex.ToString(8, 16);
            }
        }
    }
}
