/*
 * Defines the record data that the binary serializers write: a header struct and a record class
 * holding the room, seat, character, both message lists and a Field object. It also declares the
 * two exceptions thrown while reading a bad stream.
 */
using System;
using Common;
using System.Collections.Generic;
using GameBase;

namespace Components.GameRecord
{
    [Serializable]
    public struct GameRecordHeader
    {
        public string UserName;
        public string AppVersion;
        public string GameVersion;
        public DateTime SaveTime;
        public string GameSign;
        public RoomType RoomType;
        public string ServerName;
        public long Multiply;
        public long Score;                  // 当局分值
        public float LengthSeconds;         // 局长(游戏存档创建到保存中间的时长)

        /// <summary>
        /// Example: with Multiply 10 and a threshold of 50 for this GameSign, a Score of 500 or
        /// more counts as a big win.
        /// </summary>
        public bool IsBigWin => Score >= Multiply * Configs.GetRecordBigWinThreshold(GameSign);
        /// <summary>
        /// SerializeHeader doesn't write these properties.
        /// </summary>
        public string FilePath { get; set; }
        public string ID { get; set; }
        public int LikeCount { get; set; }  // 赞踩计数
        public bool ILoveIt { get; set; }   // 我赞过此条记录

        public override string ToString()
        {
            return $"{GameSign}-{RoomType}-{ServerName}-{SaveTime}--{ID}";
        }
    }
    
    [Serializable]
    public class GameRecord
    {
        public GameRecordHeader Header;
        public string RoomName;
        public int SeatIndex;
        public GameBase.TCharacterBase Character;
        public List<Message> Messages;          // server消息
        public List<Message>  UserMessages;     // user消息
        public object Field;
    }
    
    public class FormatNotSupportException : Exception { }
    public class BadFormatException : Exception { }
}
