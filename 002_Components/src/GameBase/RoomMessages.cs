/*
 * Declares plain data types with public fields for seat, countdown, money, grade, state and error
 * updates, plus guide and return-gold notes and a parser for hyperlinked messages. None of them
 * has behaviour beyond resetting or parsing, so a receiver reads the fields directly.
 */
using System.Collections.Generic;

namespace GameBase
{
    // The messages a room comm gives its receiver, read from the server's messages.

    public class TRoomErrorMsg
    {
        /// <summary>
        /// Nullable, so an error can come with no network state.
        /// </summary>
        public TNetState? NetState;
        public string Error;
        public bool IsReconnectable;
    }

    public class TUpdatePlayerBaseInfoMsg
    {
        public GameUserInfoMsg Character;
    }

    public class TGameIdMsg
    {
        public string gameId;
    }

    public class TChangeRoomMsg
    {
        public string RoomName;
        public int SeatIndex;
    }

    public class TPlayerMoneyChangeMsg
    {
        public string userName;
        public long newValue;
    }

    public class TPlayerJoinRoomMsg
    {
        public string roomName;
        public string userName;
        public int seatIndex;
        public bool isReady;
    }

    public class TPlayerExitRoomMsg
    {
        public int SeatIndex;
    }

    public class TWaitingGameStartMsg
    {
        public bool MustCountdown;
        public int CountdownTimeMs;
    }

    public class TPlayerReadyMsg
    {
        public int SeatIndex;
    }

    public class TChangeSeatMsg
    {
        public int oldSeatIndex;
        public int newSeatIndex;
    }

    public class TPlayerUpgradeMsg
    {
        public TGrade newGrade;
        public string userName;
    }

    public class TGameHistoryMsg
    {
        public bool IsInHistory;
    }

    public class TUpdateActivePlayerMsg
    {
        public int SeatIndex;
    }

    public class TPlayerRunawayMsg
    {
        public int SeatIndex;
        public num4game.TUserState State;
    }

    public class TPlayerComebackMsg
    {
        public int SeatIndex;
        public string UserName;
    }

    public class TGameStartMsg
    {
        public int MakerSeatIdx;
        public int MsMaxBetTime;
        public int MsMaxPlayingCardTime;
        public int MsOverTime;
        public int Round;
        public int MaxRound;
        public bool IsFriendGame;
    }

    public class TGameWinMoneyInfoMsg
    {
        public long[] moneyInfos;
    }

    /// <summary>
    /// Carries no fields; the type alone is the message.
    /// </summary>
    public class TGameBalanceMsg
    {
    }

    public class TUpdatePlayerCountdownMsg
    {
        public int SeatIndex;
        public int CountdownTimeMs;
        public bool UsedBank;
    }

    public class TUpdateAllPlayerCountdownMsg
    {
        /// <summary>
        /// Reuses the single-player countdown type, one entry per seat it covers.
        /// </summary>
        public TUpdatePlayerCountdownMsg[] Countdowns;
    }

    public class TPlayerDelegateMsg
    {
        public int SeatIndex;
        public bool IsDelegate;
    }

    public class TUpdatePlayerConsortiaMsg
    {
        public string userName;
        public TConsortiaInfo ConsortiaInfo;
    }

    public class TUpdateTotalOperationTimeMsg
    {
        public int TotalOperationTime;
    }

    public class TUpdateRemainOperationTimeMsg
    {
        public int SeatIndex;
        public int RemainTimeMs;
        public bool NeedEffect;
    }

    public class TUpdateSelfQueueMsg
    {
        public bool IsQueue;
        public uint RoomLevel;
    }

    public class TGameTaxMsg
    {
        public int Tax;
    }

    public class THeartBeatMsg
    {
        public HeartBeat.Status Status;
    }

    /// <summary>
    /// A struct, so copies are independent, and a default one has a null userName.
    /// </summary>
    public struct GameUserInfoMsg
    {
        public string userName;
    }

    public enum TGuideMessageType
    {
        gmNone,
        gmRechargeGuide,
    }

    public struct TGuideMessage
    {
        public TGuideMessageType type;
        public string message;

        /// <summary>
        /// Returns the note to no guide with empty text. As a struct method, it changes only the
        /// variable it is called on.
        /// </summary>
        public void reset()
        {
            type = TGuideMessageType.gmNone;
            message = "";
        }
    }

    public struct TBindingReturnGoldInfo
    {
        public long currentReturnGold;
        public string message;

        /// <summary>
        /// Zeroes the amount and empties the message; like reset above, it changes only the
        /// variable it is called on.
        /// </summary>
        public void Clear()
        {
            currentReturnGold = 0;
            message = "";
        }
    }

    /// <summary>A server message shown with a hyperlink: [header, message, hyperlink].</summary>
    public class GameMsgWithHyperlink
    {
        public string Message;
        public string Hyperlink;

        /// <summary>
        /// Reads only items 1 and 2 and skips the header at 0. A list shorter than three items
        /// throws ArgumentOutOfRangeException, and a null list throws NullReferenceException.
        /// </summary>
        public static GameMsgWithHyperlink Parse(List<string> strList)
        {
            return new GameMsgWithHyperlink { Message = strList[1], Hyperlink = strList[2] };
        }
    }

    public class GameMsgBase
    {
        /// <summary>The text of a request the server left unanswered.</summary>
        public const string csTimeOut = "网络超时";
    }
}
