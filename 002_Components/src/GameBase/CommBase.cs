using System.Collections.Generic;

namespace GameBase
{
    /// <summary>
    /// Base of the comms: a dispatcher whose registered handlers take the received messages, and the connection
    /// that sends the comm's messages. Comms may share the dispatcher and the connection of another comm.
    /// </summary>
    public class CommBase
    {
        protected DispatchMessage m_Dispatcher;
        protected CardNetClient m_Client;
        protected bool m_IsNeedNet;
        bool m_OwnsClient;

        /// <summary>
        /// Takes the dispatcher and the connection given, or new ones for null; a comm that does not need the
        /// net has no connection. The comm closes the connection in closeComm only when it owns it. The comm's
        /// handlers are registered here (registerMsgProcs).
        /// </summary>
        public virtual void initComm(DispatchMessage dispatcher, CardNetClient client, bool isNeedNet, bool ownsClient)
        {
            m_IsNeedNet = isNeedNet;
            m_OwnsClient = ownsClient;
            m_Dispatcher = dispatcher ?? new DispatchMessage();
            if (m_IsNeedNet)
            {
                m_Client = client ?? new CardNetClient(m_Dispatcher);
                m_Dispatcher.OnNetState += didReceiveNetState;
            }
            registerMsgProcs();
        }

        protected virtual void registerMsgProcs()
        {
        }

        /// <summary>Adds a handler of a header once the comm is initialised.</summary>
        public void RegisterMsgAfterInitComm(string header, TMessageProc proc)
        {
            m_Dispatcher.registerMsgProc(header, proc, TChannel.chDefault);
        }

        /// <summary>Dispatches every queued message.</summary>
        public virtual void update(long msElapsed)
        {
            List<string> dataLst;
            while (m_Dispatcher != null && m_Dispatcher.dispatchMessage(m_IsNeedNet, out dataLst))
            {
            }
        }

        /// <summary>Raised for each message the comm sent, with the ticks it was sent at.</summary>
        public event TMessageProc OnSendMessage;

        public virtual bool sendData(List<string> strList)
        {
            if (m_Client == null || !m_Client.send(strList))
            {
                return false;
            }
            OnSendMessage?.Invoke(strList, System.DateTime.Now.Ticks);
            return true;
        }

        public virtual void didReceiveNetState(TNetStateInfo netStateInfo)
        {
        }

        /// <summary>Stops taking net states and drops the connection, closing it if the comm owns it.</summary>
        public virtual void closeComm()
        {
            if (m_Dispatcher != null)
            {
                m_Dispatcher.OnNetState -= didReceiveNetState;
            }
            if (m_Client != null && m_OwnsClient)
            {
                m_Client.close();
            }
            m_Client = null;
        }

        protected void retainSuperBlockCount()
        {
            if (m_Dispatcher != null)
            {
                m_Dispatcher.retainSuperBlockCount();
            }
        }

        /// <summary>A guide message: [header, type number, message].</summary>
        public static TGuideMessage parseGuideMessage(List<string> strList)
        {
            var msg = new TGuideMessage();
            msg.reset();
            msg.type = (TGuideMessageType)int.Parse(strList[1]);
            msg.message = strList[2];
            return msg;
        }

        /// <summary>A player's base info: [header, user name].</summary>
        protected void analyzePlayerBaseInfo(ref GameUserInfoMsg user, List<string> strList)
        {
            user.userName = strList[1];
        }
    }
}
