using System.Collections.Generic;

namespace GameBase
{
    /// <summary>The client's room messages, the header first and the room after it; flags go as "1" or "0".
    /// The server's answers carry the same header with sg_ for cg_.</summary>
    public static class RoomClientMsgFormat
    {
        public static List<string> formatRequireChat(string roomName, string destUserName, string content)
        {
            return new List<string> { "<cg_Chat>", roomName, destUserName, content };
        }

        public static List<string> formatRequestToStart(string roomName, int seatIndex)
        {
            return new List<string> { "<cg_Qiju_Start>", roomName, seatIndex.ToString() };
        }

        public static List<string> formatRequireDelegate(string roomName, int seatIndex, bool isDelegate)
        {
            return new List<string> { "<cg_Svr_Replace>", roomName, seatIndex.ToString(), isDelegate ? "1" : "0" };
        }

        public static List<string> formatRequireExitRoom(string roomName, string userName)
        {
            return new List<string> { "<cg_Qiju_PlayerOut>", roomName, userName };
        }
    }
}
