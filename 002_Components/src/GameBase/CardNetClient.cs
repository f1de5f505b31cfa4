using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace GameBase
{
    /// <summary>
    /// The socket connection to a game or chat server over TCP. Each message (a list of fields, the header
    /// first) travels as one line: its fields joined by tabs, with backslash, tab, CR and LF escaped. Received
    /// messages and the connection's net state changes go into the dispatcher, from the reading thread.
    /// </summary>
    public class CardNetClient
    {
        /// <summary>The text encoding of the lines.</summary>
        public Encoding Encoding = Encoding.UTF8;

        readonly DispatchMessage m_Dispatcher;
        readonly object m_SendLock = new object();
        TcpClient m_Socket;
        Stream m_Stream;

        public CardNetClient(DispatchMessage dispatcher)
        {
            m_Dispatcher = dispatcher;
        }

        public bool isConnected => m_Stream != null;

        /// <summary>
        /// Drops the current connection and connects to host:port, as the settings file maps the host to a local
        /// address (BestHTTP.Settings); the result arrives in the dispatcher as nsConnected or nsConnectFailed.
        /// </summary>
        public void connect(string host, int port)
        {
            close();
            TcpClient socket = null;
            try
            {
                var local = BestHTTP.Settings.Resolve(new Uri("tcp://" + host + ":" + port));
                socket = new TcpClient();
                socket.Connect(local.Host, local.Port);
            }
            catch (Exception e)
            {
                socket?.Dispose();
                m_Dispatcher.pushNetState(new TNetStateInfo { state = TNetState.nsConnectFailed, info = e.Message });
                return;
            }

            var stream = socket.GetStream();
            lock (m_SendLock)
            {
                m_Socket = socket;
                m_Stream = stream;
            }
            m_Dispatcher.pushNetState(new TNetStateInfo { state = TNetState.nsConnected, info = host + ":" + port });
            var reader = new Thread(() => read(socket, stream, Encoding)) { IsBackground = true, Name = "CardNetClient " + host };
            reader.Start();
        }

        /// <summary>Sends one message; false when not connected or the write fails.</summary>
        public bool send(List<string> strList)
        {
            lock (m_SendLock)
            {
                if (m_Stream == null)
                {
                    return false;
                }
                try
                {
                    var bytes = Encoding.GetBytes(frame(strList) + "\n");
                    m_Stream.Write(bytes, 0, bytes.Length);
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>Closes the connection; closing it this way reports no net state.</summary>
        public void close()
        {
            lock (m_SendLock)
            {
                m_Stream = null;
                m_Socket?.Dispose();
                m_Socket = null;
            }
        }

        void read(TcpClient socket, Stream stream, Encoding encoding)
        {
            string reason = "closed by the server";
            try
            {
                using (var lines = new StreamReader(stream, encoding))
                {
                    string line;
                    while ((line = lines.ReadLine()) != null)
                    {
                        m_Dispatcher.pushMessage(unframe(line), DateTime.Now.Ticks);
                    }
                }
            }
            catch (Exception e)
            {
                reason = e.Message;
            }

            lock (m_SendLock)
            {
                // A connection closed by close() or replaced by connect() reports nothing.
                if (m_Socket != socket)
                {
                    return;
                }
                m_Stream = null;
                m_Socket = null;
            }
            socket.Dispose();
            m_Dispatcher.pushNetState(new TNetStateInfo { state = TNetState.nsDisconnected, info = reason });
        }

        /// <summary>One message as its line, without the line end.</summary>
        public static string frame(List<string> strList)
        {
            var line = new StringBuilder();
            for (int i = 0; i < strList.Count; i++)
            {
                if (i > 0)
                {
                    line.Append('\t');
                }
                foreach (var c in strList[i] ?? "")
                {
                    switch (c)
                    {
                        case '\\': line.Append("\\\\"); break;
                        case '\t': line.Append("\\t"); break;
                        case '\r': line.Append("\\r"); break;
                        case '\n': line.Append("\\n"); break;
                        default: line.Append(c); break;
                    }
                }
            }
            return line.ToString();
        }

        /// <summary>The message a line holds.</summary>
        public static List<string> unframe(string line)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            for (int i = 0; i < line.Length; i++)
            {
                var c = line[i];
                if (c == '\t')
                {
                    fields.Add(field.ToString());
                    field.Clear();
                }
                else if (c == '\\' && i + 1 < line.Length)
                {
                    var e = line[++i];
                    field.Append(e == 't' ? '\t' : e == 'r' ? '\r' : e == 'n' ? '\n' : e);
                }
                else
                {
                    field.Append(c);
                }
            }
            fields.Add(field.ToString());
            return fields;
        }
    }
}
