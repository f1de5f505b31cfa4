/*
 * Carries server events over a BestHTTP websocket and exposes the received text as an observable.
 * Subscribing opens the socket. Disposing the subscription marks the client closed and closes the
 * socket, which also stops any pending reopen. Every close or error of the current socket
 * schedules a fresh ConnectAsync after _reconnectDelay.
 */
using System;
using System.Threading.Tasks;
using Nornerio.Bamboo.Debug;
using UniRx;

namespace Components.ServerEvent.WebSocket {
    /// <summary>
    /// The event websocket over BestHTTP's WebSocket. A socket that closes or fails opens again after the
    /// request's reconnect delay, which grows with each failure in a row and is reset by an open.
    /// </summary>
    public class BestWebSocketClient : IWebSocketClient {
        private readonly SseRequest _request;
        private readonly Subject<string> _messages = new Subject<string>();
        private BestHTTP.WebSocket.WebSocket _socket;
        private float _reconnectDelay;
        /// <summary>
        /// Set when the subscription is disposed and cleared by a new subscription; Reopen checks
        /// it both before and after its wait.
        /// </summary>
        private bool _closed;

        public BestWebSocketClient(SseRequest request) {
            _request = request;
            _reconnectDelay = request.ReconnectDelayInit;
        }

        public Logger Logger { get; private set; }

        public bool IsValidForComm => _socket?.IsOpen == true;

        public IWebSocketClient SetLogger(Logger logger) {
            Logger = logger;
            return this;
        }

        public IObservable<string> ToObservable() => Observable.Create<string>(observer => {
            var messages = _messages.Subscribe(observer);
            _closed = false;
            _ = ConnectAsync();
            return Disposable.Create(() => {
                messages.Dispose();
                _closed = true;
                _socket?.Close();
            });
        });

        public Task SendAsync(string message) {
            _socket.Send(message);
            return Task.CompletedTask;
        }

        public async Task ConnectAsync() {
            _socket?.Close();
            // The new socket becomes current before its callbacks are attached. Callbacks from
            // earlier sockets then fail the socket != _socket test in Reopen and do nothing.
            var socket = _socket = new BestHTTP.WebSocket.WebSocket(new Uri(_request.Url));
            foreach (var header in await _request.RequestHeadersBuilder())
                socket.InternalRequest.SetHeader(header.Key, header.Value);
            socket.OnOpen = _ => {
                // A successful open resets the delay, so the next failure waits ReconnectDelayInit
                // again.
                _reconnectDelay = _request.ReconnectDelayInit;
                Logger?.Info?.Log("open");
            };
            socket.OnMessage = (_, message) => _messages.OnNext(message);
            socket.OnClosed = (_, code, reason) => Reopen(socket, $"closed: {code} {reason}");
            socket.OnError = (_, reason) => Reopen(socket, "error: " + reason);
            socket.Open();
        }

        private async void Reopen(BestHTTP.WebSocket.WebSocket socket, string why) {
            Logger?.Warning?.Log(why);
            if (_closed || socket != _socket) return;
            // The current delay is used now, and the grown one is stored for the next failure in a
            // row. With an initial delay of 1 and a function that doubles, the waits go 1, 2, 4
            // seconds.
            var delay = _reconnectDelay;
            _reconnectDelay = _request.ReconnectDelayIncFn(delay);
            await Task.Delay(TimeSpan.FromSeconds(delay));
            // Checked again because the client may have been closed or reconnected during the
            // wait.
            if (_closed || socket != _socket) return;
            try {
                await ConnectAsync();
            } catch (Exception e) {
                Logger?.Exception?.Log(e);
            }
        }
    }
}
