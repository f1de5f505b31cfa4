// Stand-in for BestHTTP's WebSocket over System.Net.WebSockets: it connects to the local address settings.json maps
// the host to (Settings, ws for http), with InternalRequest's headers, and raises its events on the frame thread.
// Text messages only.
using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP.WebSocket
{
    public delegate void OnWebSocketOpenDelegate(WebSocket webSocket);
    public delegate void OnWebSocketMessageDelegate(WebSocket webSocket, string message);
    public delegate void OnWebSocketClosedDelegate(WebSocket webSocket, ushort code, string message);
    public delegate void OnWebSocketErrorDelegate(WebSocket webSocket, string reason);

    public class WebSocket
    {
        ClientWebSocket socket;
        readonly CancellationTokenSource closing = new CancellationTokenSource();

        public Uri Uri { get; }
        public HTTPRequest InternalRequest { get; }
        public bool IsOpen => socket?.State == WebSocketState.Open;

        public OnWebSocketOpenDelegate OnOpen;
        public OnWebSocketMessageDelegate OnMessage;
        public OnWebSocketClosedDelegate OnClosed;
        public OnWebSocketErrorDelegate OnError;

        public WebSocket(Uri uri)
        {
            Uri = uri;
            InternalRequest = new HTTPRequest(uri, HTTPMethods.Get);
        }

        public void Open()
        {
            var context = HTTPRequest.CallbackContext();
            socket = new ClientWebSocket();
            foreach (var h in InternalRequest.Headers) socket.Options.SetRequestHeader(h.Key, h.Value);
            _ = Run(socket, context);
        }

        public void Send(string message)
        {
            if (!IsOpen) throw new InvalidOperationException("the websocket is not open");
            _ = socket.SendAsync(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text, true, closing.Token);
        }

        /// <summary>
        /// This stub aborts the socket without sending a close frame, whereas BestHTTP's Close
        /// starts the closing handshake with the server; if the receive loop is still running,
        /// OnClosed then reports 1000 and "closed" from the cancel path.
        /// </summary>
        public void Close()
        {
            closing.Cancel();
            socket?.Abort();
        }

        async Task Run(ClientWebSocket ws, SynchronizationContext context)
        {
            try
            {
                var local = Settings.Resolve(Uri);
                var target = new UriBuilder(local) { Scheme = local.Scheme == "https" ? "wss" : "ws" }.Uri;
                await ws.ConnectAsync(target, closing.Token).ConfigureAwait(false);
                HTTPRequest.Post(context, () => OnOpen?.Invoke(this));
                var buffer = new byte[8192];
                var text = new StringBuilder();
                while (true)
                {
                    var got = await ws.ReceiveAsync(buffer, closing.Token).ConfigureAwait(false);
                    if (got.MessageType == WebSocketMessageType.Close)
                    {
                        var code = (ushort)(got.CloseStatus ?? WebSocketCloseStatus.NormalClosure);
                        var reason = got.CloseStatusDescription;
                        HTTPRequest.Post(context, () => OnClosed?.Invoke(this, code, reason));
                        return;
                    }
                    text.Append(Encoding.UTF8.GetString(buffer, 0, got.Count));
                    if (!got.EndOfMessage) continue;
                    var message = text.ToString();
                    text.Clear();
                    HTTPRequest.Post(context, () => OnMessage?.Invoke(this, message));
                }
            }
            catch (Exception) when (closing.IsCancellationRequested)
            {
                HTTPRequest.Post(context, () => OnClosed?.Invoke(this, 1000, "closed"));
            }
            catch (Exception e)
            {
                HTTPRequest.Post(context, () => OnError?.Invoke(this, e.Message));
            }
        }
    }
}
