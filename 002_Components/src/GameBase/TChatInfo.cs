using System.Collections.Generic;

namespace GameBase
{
    public enum TChatType
    {
        ctCommon,
        ctWorld,
        ctFriend,
        ctConsortia,
        ctGroup,
        ctFans,
        ctSystem,
        ctTrashTalk,
    }

    /// <summary>A chat line: its kind, sender, addressee (empty for all) and text.</summary>
    public struct TChatInfo
    {
        public TChatType m_Type;
        public string m_SrcName;
        public string m_DestName;
        public string m_Content;

        /// <summary>A hall chat message: [header, sender, addressee, content].</summary>
        public static TChatInfo UnpackHallChat(List<string> strList, long ticks)
        {
            return new TChatInfo { m_Type = TChatType.ctCommon, m_SrcName = strList[1], m_DestName = strList[2], m_Content = strList[3] };
        }

        /// <summary>A room chat message: [header, room, sender, addressee, content].</summary>
        public static TChatInfo UnpackRoomChat(List<string> strList, long ticks)
        {
            return new TChatInfo { m_Type = TChatType.ctCommon, m_SrcName = strList[2], m_DestName = strList[3], m_Content = strList[4] };
        }
    }
}
