namespace GameBase
{
    /// <summary>A taunt a player sent: the sender and the taunt's id in the local table.</summary>
    public struct TTrashTalkInfo
    {
        public string srcName;
        public string content;
    }
}
