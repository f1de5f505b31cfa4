using GameBase;
using System.Collections.Generic;

namespace Components.Chat
{
    public class Responses
    {
        const string channel = "chat";

        [EventQueueMessage(Channel = channel)]
        [CommHeader("<sh_Chat>")]
        public struct ChatInHall : IResponse
        {
            public TChatInfo info;

            /// <summary>
            /// Hall chat unpacking is delegated to TChatInfo together with the receive ticks.
            /// </summary>
            public void Parse(List<string> strList, long ticks)
            {
                info = TChatInfo.UnpackHallChat(strList, ticks);
            }
        }

        [EventQueueMessage(Channel = channel)]
        public struct ChatInRoom : IResponse
        {
            public TChatInfo info;

            public void Parse(List<string> strList, long ticks)
            {
                info = TChatInfo.UnpackRoomChat(strList, ticks);
            }
        }

        [EventQueueMessage(Channel = channel)]
        [CommHeader("<s_Consortia_Chat>")]
        public struct ConsortiaChat : IResponse
        {
            public TChatInfo info;

            /// <summary>
            /// The content is always the last field. The sender is read only with more than 2
            /// fields, and the target only with more than 3. Index 0 is skipped.
            /// </summary>
            public void Parse(List<string> strList, long ticks)
            {
                int cnt = strList.Count;
                info.m_Type = TChatType.ctConsortia;
                info.m_Content = strList[cnt - 1];
                if (cnt > 2)
                {
                    info.m_SrcName = strList[1];
                }
                if (cnt > 3)
                {
                    info.m_DestName = strList[2];
                }
            }
        }

        [EventQueueMessage(Channel = channel)]
        [CommHeader("<s_Channel_Chat>")]
        public struct ChannelChat : IResponse
        {
            public TChatInfo info;

            public void Parse(List<string> strList, long ticks)
            {
                // The type is the last field and the content the second to last. With 4 fields the
                // sender is at index 1; with 5 the target is at index 2. A non-numeric type makes
                // int.Parse throw.
                info.m_Type = (TChatType)int.Parse(strList[strList.Count - 1]);
                info.m_Content = strList[strList.Count - 2];
                if (strList.Count > 3)
                {
                    info.m_SrcName = strList[1];
                }
                if (strList.Count > 4)
                {
                    info.m_DestName = strList[2];
                }
            }
        }
    }
}
