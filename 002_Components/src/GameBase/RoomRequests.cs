/*
 * Plain field-only messages with no behaviour: each class names one request and carries its
 * arguments, and handlers read the fields directly, so renaming a field changes every reader.
 */
namespace GameBase
{
    // The requests a room comm takes from its client event source.

    public class TRequestReconnectRoomMsg
    {
        /// <summary>
        /// Address to reconnect to, as a host string and a port number.
        /// </summary>
        public string ip;
        public int port;
    }

    public class TRequestChatMsg
    {
        public string RoomName;
        public string DestUserName;
        public string Content;
    }

    public class TRequestStartGameMsg
    {
        public string RoomName;
        public int SeatIndex;
    }

    public class TRequestQueueMsg
    {
        public bool IsQueue;
    }

    public class TQijuCreateMsg
    {
        public string RoomNo;
        public string Username;
        public string Password;
        public string TableInfo;
    }

    public class TRequestDelegateMsg
    {
        public string RoomName;
        public int SeatIndex;
        public bool IsDelegate;
    }

    public class TRequestLogoutRoomMsg
    {
        public string RoomName;
        public string UserName;
    }
}
