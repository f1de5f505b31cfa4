namespace GameBase
{
    public partial class TGameServerBase
    {
        public string m_ServerName;
        /// <summary>The stake of the server's games.</summary>
        public ulong m_Multiple;
        public TMoneyType m_MoneyType;
        /// <summary>The client system's data of the field the server stands for.</summary>
        public object rawData;
    }
}
