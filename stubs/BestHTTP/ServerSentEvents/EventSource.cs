// Stand-in for BestHTTP's Server-Sent Events client over HttpClient: it sends InternalRequest (mapped through
// Settings) and reads the text/event-stream, raising its events on the thread whose SynchronizationContext was
// current at Open, else on the frame thread. When the stream ends or fails it reports the error, then retries after
// ReconnectionTime unless an OnRetry handler answers false, which closes it.
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BestHTTP.ServerSentEvents
{
    public enum States { Initial, Connecting, Open, Retrying, Closing, Closed }

    public sealed class Message
    {
        public string Id { get; internal set; }
        public string Event { get; internal set; }
        public string Data { get; internal set; }

        public override string ToString() => $"\"{Event}\": \"{Data}\"";
    }

    public delegate void OnGeneralEventDelegate(EventSource eventSource);
    public delegate void OnMessageDelegate(EventSource eventSource, Message message);
    public delegate void OnErrorDelegate(EventSource eventSource, string error);
    public delegate bool OnRetryDelegate(EventSource eventSource);
    public delegate void OnCommentDelegate(EventSource eventSource, string comment);
    public delegate void OnStateChangedDelegate(EventSource eventSource, States oldState, States newState);

    /// <summary>The response of an event stream; the body is read as it arrives, not kept.</summary>
    public sealed class EventSourceResponse : HTTPResponse
    {
        public int MinDecompressLength { get; set; }

        internal EventSourceResponse(HttpResponseMessage resp)
            : base((int)resp.StatusCode, resp.ReasonPhrase, null, HeadersOf(resp)) { }
    }

    public class EventSource
    {
        States state;
        SynchronizationContext context;
        CancellationTokenSource reading;

        public Uri Uri { get; }
        public HTTPRequest InternalRequest { get; }
        public TimeSpan ReconnectionTime { get; set; } = TimeSpan.FromSeconds(2);

        public event OnGeneralEventDelegate OnOpen;
        public event OnMessageDelegate OnMessage;
        public event OnErrorDelegate OnError;
        public event OnRetryDelegate OnRetry;
        public event OnGeneralEventDelegate OnClosed;
        public event OnCommentDelegate OnComment;
        public event OnStateChangedDelegate OnStateChanged;

        public EventSource(Uri uri)
        {
            Uri = uri;
            InternalRequest = new HTTPRequest(uri, HTTPMethods.Get);
            InternalRequest.SetHeader("Accept", "text/event-stream");
            InternalRequest.SetHeader("Cache-Control", "no-cache");
        }

        public States State
        {
            get => state;
            private set
            {
                if (state == value) return;
                var old = state;
                state = value;
                OnStateChanged?.Invoke(this, old, value);
            }
        }

        /// <summary>
        /// Reopening here sends no Last-Event-ID header with the last id read, unlike BestHTTP's
        /// EventSource, which sets that header on reconnect when it has an id.
        /// </summary>
        public void Open()
        {
            if (State != States.Initial && State != States.Retrying && State != States.Closed) return;
            context = HTTPRequest.CallbackContext();
            State = States.Connecting;
            reading = new CancellationTokenSource();
            _ = Read(reading.Token);
        }

        public void Close()
        {
            if (State == States.Closing || State == States.Closed) return;
            if (State == States.Connecting || State == States.Open)
            {
                State = States.Closing;
                reading.Cancel();
            }
            else SetClosed();
        }

        async Task Read(CancellationToken token)
        {
            string error;
            try
            {
                using var message = InternalRequest.ToMessage();
                using var resp = await HTTPRequest.Client.SendAsync(message, HttpCompletionOption.ResponseHeadersRead, token).ConfigureAwait(false);
                var response = new EventSourceResponse(resp);
                Post(() => InternalRequest.Response = response);
                if (resp.StatusCode != System.Net.HttpStatusCode.OK)
                    error = $"Request Finished Successfully, but the server sent an error. Status Code: {response.StatusCode}-{response.Message}";
                else if (!response.HasHeaderWithValue("content-type", "text/event-stream"))
                    error = "No Content-Type header with value 'text/event-stream' present.";
                else
                {
                    Post(() =>
                    {
                        if (State != States.Connecting) return;
                        State = States.Open;
                        OnOpen?.Invoke(this);
                    });
                    using var reader = new StreamReader(await resp.Content.ReadAsStreamAsync(token).ConfigureAwait(false), Encoding.UTF8);
                    await ReadEvents(reader, token).ConfigureAwait(false);
                    error = "The server closed the event stream";
                }
                Post(() => InternalRequest.State = HTTPRequestStates.Finished);
            }
            catch (Exception) when (token.IsCancellationRequested)
            {
                error = null;
            }
            catch (Exception e)
            {
                error = "Request Finished with Error! " + e.Message;
                Post(() =>
                {
                    InternalRequest.State = HTTPRequestStates.Error;
                    InternalRequest.Exception = e;
                });
            }
            Post(() => Finished(error));
        }

        /// <summary>Lines up to a blank line make one message: data lines joined by newlines, event and id;
        /// a line starting with a colon is a comment.</summary>
        async Task ReadEvents(StreamReader reader, CancellationToken token)
        {
            var data = new StringBuilder();
            string id = null, name = null;
            bool any = false;
            string line;
            while ((line = await reader.ReadLineAsync(token).ConfigureAwait(false)) != null)
            {
                if (line.Length == 0)
                {
                    if (any)
                    {
                        var m = new Message { Id = id, Event = name ?? "message", Data = data.ToString() };
                        Post(() => { if (State == States.Open) OnMessage?.Invoke(this, m); });
                    }
                    data.Clear();
                    name = null;
                    any = false;
                    continue;
                }
                if (line[0] == ':')
                {
                    var comment = line.Substring(1).TrimStart();
                    Post(() => { if (State == States.Open) OnComment?.Invoke(this, comment); });
                    continue;
                }
                var colon = line.IndexOf(':');
                var field = colon < 0 ? line : line.Substring(0, colon);
                var value = colon < 0 ? "" : line.Substring(colon + 1);
                if (value.StartsWith(" ")) value = value.Substring(1);
                switch (field)
                {
                    case "data":
                        if (any) data.Append('\n');
                        data.Append(value);
                        any = true;
                        break;
                    case "event": name = value; break;
                    case "id": id = value; break;
                    case "retry":
                        if (int.TryParse(value, out var ms)) ReconnectionTime = TimeSpan.FromMilliseconds(ms);
                        break;
                }
            }
        }

        void Finished(string error)
        {
            if (State < States.Closing && error != null) OnError?.Invoke(this, error);
            if (State >= States.Closing) SetClosed();
            else Retry();
        }

        void Retry()
        {
            if (OnRetry != null && OnRetry.GetInvocationList().Cast<OnRetryDelegate>().Select(r => r(this)).ToList().Contains(false))
            {
                SetClosed();
                return;
            }
            State = States.Retrying;
            Task.Delay(ReconnectionTime).ContinueWith(_ => Post(() => { if (State == States.Retrying) Open(); }));
        }

        void SetClosed()
        {
            State = States.Closed;
            OnClosed?.Invoke(this);
        }

        void Post(Action action) => HTTPRequest.Post(context, action);
    }
}
