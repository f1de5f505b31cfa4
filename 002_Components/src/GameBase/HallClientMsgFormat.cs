using System.Collections.Generic;

namespace GameBase
{
    /// <summary>The client's hall messages, the header first; flags go as "1" or "0".</summary>
    public static class HallClientMsgFormat
    {
        /// <summary>Asks the server to show the connection is alive.</summary>
        public static List<string> formatTestConnectionAlive()
        {
            return new List<string> { "<c_Test_Alive>" };
        }

        /// <summary>The heartbeat's probe; the server answers with &lt;s_Delay&gt;.</summary>
        public static List<string> formatTestDelay()
        {
            return new List<string> { "<c_Delay>" };
        }

        /// <summary>Joins or leaves the queue; answered by &lt;sh_Queue_Self&gt;.</summary>
        public static List<string> formatRequireQueueJoinRoom(bool isQueue)
        {
            return new List<string> { "<ch_Queue_Self>", isQueue ? "1" : "0" };
        }

        public static List<string> formatQijuCreate(string roomNo, string userName, string password, string tableInfo)
        {
            return new List<string> { "<ch_Qiju_Create>", roomNo, userName, password, tableInfo };
        }
    }
}
