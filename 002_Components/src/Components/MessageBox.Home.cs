using System;
using System.Threading.Tasks;

namespace Components
{
    public partial class MessageBox
    {
        /// <summary>Tells the player the server refused, with its message when it gave one.</summary>
        public static Task BadServerRespTips(string message = null) =>
            ShowMessage(string.IsNullOrEmpty(message) ? "服务器繁忙，请稍候再试" : message);

        /// <summary>A failure of the network the player is not told about: it is only logged.</summary>
        public static void SilentBadNetwork(Exception error) => DebugWrapper.LogExceptionWithExtraMessage(error, "network");
    }
}
