/*
 * Carries server events over ClientWebSocket and exposes whole received text messages as an
 * observable. Subscribing captures the subscriber's synchronization context and a fresh
 * cancellation source. ConnectAsync then builds a socket and starts Receive, which connects, joins
 * frames into messages and posts each message to that context. When Receive ends without
 * cancellation on the current socket, it waits the reconnect delay and posts a new ConnectAsync.
 * Disposing the subscription cancels the source and aborts the socket, which ends the loop and any
 * pending reconnect.
 */
using System;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Nornerio.Bamboo.Debug;
using UniRx;

namespace Components.ServerEvent.WebSocket {
    /// <summary>
    /// The event websocket over the runtime's own ClientWebSocket ("mono"), keeping it alive with pings every
    /// HeartbeatTimeout when one is set. Messages come out on the context that subscribed. A socket that ends
    /// opens again after the request's reconnect delay, which grows with each failure in a row.
    /// </summary>
    public class WebSocketClient : IWebSocketClient {
        private readonly SseRequest _request;
        private readonly Subject<string> _messages = new Subject<string>();
        private ClientWebSocket _socket;
        private CancellationTokenSource _closing = new CancellationTokenSource();
        private SynchronizationContext _context;
        private float _reconnectDelay;

        public WebSocketClient(SseRequest request) {
            _request = request;
            _reconnectDelay = request.ReconnectDelayInit;
        }

        public Logger Logger { get; private set; }

        public bool IsValidForComm => _socket?.State == WebSocketState.Open;

        public IWebSocketClient SetLogger(Logger logger) {
            Logger = logger;
            return this;
        }

        public IObservable<string> ToObservable() => Observable.Create<string>(observer => {
            var messages = _messages.Subscribe(observer);
            _context = SynchronizationContext.Current;
            // A new source for each subscription, because a cancelled source cannot be reused;
            // sends, receives and the reconnect wait all check its token.
            _closing = new CancellationTokenSource();
            _ = ConnectAsync();
            return Disposable.Create(() => {
                messages.Dispose();
                _closing.Cancel();
                _socket?.Abort();
            });
        });

        public Task SendAsync(string message) =>
            _socket.SendAsync(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text, true, _closing.Token);

        public async Task ConnectAsync() {
            _socket?.Abort();
            var socket = _socket = new ClientWebSocket();
            foreach (var header in await _request.RequestHeadersBuilder())
                socket.Options.SetRequestHeader(header.Key, header.Value);
            // The keep-alive interval is set only when HeartbeatTimeout has a value; otherwise the
            // socket's default stays.
            if (_request.HeartbeatTimeout is TimeSpan keepAlive) socket.Options.KeepAliveInterval = keepAlive;
            // Receive runs without being awaited, so ConnectAsync returns before the handshake,
            // and connect failures show up inside Receive.
            _ = Receive(socket, _closing.Token);
        }

        private async Task Receive(ClientWebSocket socket, CancellationToken closing) {
            try {
                await socket.ConnectAsync(new Uri(_request.Url), closing);
                // The delay is reset only after a handshake succeeds, so repeated failed connects
                // keep growing it.
                _reconnectDelay = _request.ReconnectDelayInit;
                var buffer = new byte[8192];
                var text = new StringBuilder();
                while (true) {
                    var got = await socket.ReceiveAsync(buffer, closing);
                    if (got.MessageType == WebSocketMessageType.Close) break;
                    text.Append(Encoding.UTF8.GetString(buffer, 0, got.Count));
                    // A message can span several frames. Chunks collect until EndOfMessage, and
                    // then the whole text is posted and the builder cleared.
                    if (!got.EndOfMessage) continue;
                    var message = text.ToString();
                    text.Clear();
                    Post(() => _messages.OnNext(message));
                }
                Logger?.Warning?.Log("closed by the server");
            } catch (Exception e) when (!closing.IsCancellationRequested) {
                Logger?.Exception?.Log(e);
            } catch (Exception) {
                return;
            }
            // A replaced socket or a closed client stops here. Otherwise a server close or an
            // error leads to a reconnect after the delay, and the stored delay grows.
            if (closing.IsCancellationRequested || socket != _socket) return;
            var delay = _reconnectDelay;
            _reconnectDelay = _request.ReconnectDelayIncFn(delay);
            await Task.Delay(TimeSpan.FromSeconds(delay));
            // The reconnect is posted to the subscriber's context, like the messages are.
            if (!closing.IsCancellationRequested && socket == _socket) Post(() => _ = ConnectAsync());
        }

        private void Post(Action action) {
            // With no captured context, the action runs at once on whatever thread reached this
            // point.
            if (_context == null) action();
            else _context.Post(_ => action(), null);
        }
    }
}
