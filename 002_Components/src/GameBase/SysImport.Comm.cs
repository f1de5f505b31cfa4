using System.Text;

namespace GameBase
{
    public static partial class SysImport
    {
        /// <summary>The text encoding of the server of a sign (HALL, a game's sign).</summary>
        public static Encoding getGameServerEncoding(string sign)
        {
            return Encoding.UTF8;
        }
    }
}
