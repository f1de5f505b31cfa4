using System;
using System.Text;

namespace GameBase
{
    /// <summary>A comm on a connection of its own whose handlers take the parsed responses.</summary>
    public class CommBaseSimple : CommBase
    {
        /// <summary>The text encoding of the connection, set before connectComm.</summary>
        public Encoding CommunicationEncoding { get; set; }

        /// <summary>Called with each net state change of the connection.</summary>
        public Action<TNetStateInfo> onTNetStateInfo;

        public override void didReceiveNetState(TNetStateInfo netStateInfo)
        {
            onTNetStateInfo?.Invoke(netStateInfo);
        }

        /// <summary>Hands the response T, parsed from each message of T's header, to the handler.</summary>
        public void RegisterMsg<T>(Action<T> handler) where T : IResponse
        {
            RegisterMsgAfterInitComm(CommHelper.FetchHeader(typeof(T)), (strList, ticks) => handler(CommHelper.Parse<T>(strList, ticks)));
        }

        public void connectComm(string host, int port)
        {
            if (CommunicationEncoding != null)
            {
                m_Client.Encoding = CommunicationEncoding;
            }
            m_Client.connect(host, port);
        }
    }
}
