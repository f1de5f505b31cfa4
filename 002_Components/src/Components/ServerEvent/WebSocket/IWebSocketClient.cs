using System;
using System.Threading.Tasks;
using Nornerio.Bamboo.Debug;

namespace Components.ServerEvent.WebSocket {
    /// <summary>
    /// A websocket to the server's event stream: its text messages as an observable, which connects when it is
    /// subscribed and closes when the subscription ends.
    /// </summary>
    public interface IWebSocketClient {
        Logger Logger { get; }

        /// <summary>Whether the socket is open, so that a message sent now goes out.</summary>
        bool IsValidForComm { get; }

        IWebSocketClient SetLogger(Logger logger);

        IObservable<string> ToObservable();

        Task SendAsync(string message);

        /// <summary>Drops the socket there is and opens a new one.</summary>
        Task ConnectAsync();
    }
}
