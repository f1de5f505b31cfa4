using System.Collections.Generic;

using GameBase;

namespace Components.Chat
{
    public class Requests
    {
        /// <summary>
        /// World chat inserts the room name before the target. Friend chat appends its type number
        /// and "1" or "0" depending on whether a target is given. Field order must match the
        /// server's parsing.
        /// </summary>
        public static List<string> buildChatMsg(TChatType chatType, string toUser, string content, string roomName)
        {
            List<string> msg = new List<string>();
            msg.Add(getMsgHeaderFromChatType(chatType));
            if (chatType == TChatType.ctWorld)
            {
                msg.Add(roomName);
            }
            msg.Add(toUser);
            msg.Add(content);
            if (chatType == TChatType.ctFriend)
            {
                msg.Add(((int)chatType).ToString());
                msg.Add(string.IsNullOrEmpty(toUser) ? "0" : "1");
            }
            return msg;
        }

        private static string getMsgHeaderFromChatType(TChatType chatType)
        {
            switch (chatType)
            {
                case TChatType.ctCommon: return "<cg_Chat>";
                case TChatType.ctFriend: return "<c_Channel_Chat>";
                case TChatType.ctConsortia: return "<c_Consortia_Chat>";
                // Types without their own header, including world, go out as common chat.
                default:
                    return "<cg_Chat>";
            }
        }
    }
}
