using System;
using System.Text;

namespace GameBase
{
    public static partial class SysImport
    {
        public static bool strIsEqualIgnoreCase(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The text encoding of the server of a sign (HALL, a game's sign).</summary>
        public static Encoding getGameServerEncoding(string sign)
        {
            return Encoding.UTF8;
        }
    }
}
