// Stand-in for BestHTTP's request over HttpClient. The request goes to the local address settings.json maps its
// host to (Settings); when it ends, State, Response and Exception are set and Callback runs on the frame thread,
// as BestHTTP calls back on Unity's main thread whatever thread sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Cookie = BestHTTP.Cookies.Cookie;

namespace BestHTTP
{
    /// <summary>
    /// Only four methods exist in this stub; BestHTTP's HTTPMethods also has Head, Patch and
    /// others.
    /// </summary>
    public enum HTTPMethods { Get, Post, Put, Delete }

    /// <summary>
    /// BestHTTP also has a Queued state; this stub goes straight from Initial to Processing in
    /// Send.
    /// </summary>
    public enum HTTPRequestStates { Initial, Processing, Finished, Error, Aborted, ConnectionTimedOut, TimedOut }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        static readonly HttpRequestOptionsKey<TimeSpan> ConnectTimeoutOption = new HttpRequestOptionsKey<TimeSpan>("connect-timeout");

        internal static readonly HttpClient Client = new HttpClient(new SocketsHttpHandler
        {
            UseCookies = false,
            AutomaticDecompression = DecompressionMethods.All,
            ConnectCallback = ConnectAsync,
        }) { Timeout = System.Threading.Timeout.InfiniteTimeSpan };

        readonly List<KeyValuePair<string, string>> headers = new List<KeyValuePair<string, string>>();
        CancellationTokenSource abort;

        public Uri Uri { get; }
        public HTTPMethods MethodType { get; set; }
        public byte[] RawData { get; set; }
        public List<Cookie> Cookies { get; } = new List<Cookie>();
        public bool IsCookiesEnabled { get; set; }
        public TimeSpan ConnectTimeout { get; set; } = TimeSpan.FromSeconds(20);
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);
        public OnRequestFinishedDelegate Callback { get; set; }
        public HTTPRequestStates State { get; internal set; }
        public HTTPResponse Response { get; internal set; }
        public Exception Exception { get; internal set; }

        public HTTPRequest(Uri uri, HTTPMethods methodType)
        {
            Uri = uri;
            MethodType = methodType;
        }

        public void AddHeader(string name, string value) => headers.Add(new KeyValuePair<string, string>(name, value));

        internal IEnumerable<KeyValuePair<string, string>> Headers => headers;

        public void SetHeader(string name, string value)
        {
            headers.RemoveAll(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase));
            AddHeader(name, value);
        }

        public HTTPRequest Send()
        {
            var context = CallbackContext();
            State = HTTPRequestStates.Processing;
            abort = new CancellationTokenSource();
            _ = Run(context, abort);
            return this;
        }

        public void Abort() => abort?.Cancel();

        async Task Run(SynchronizationContext context, CancellationTokenSource aborted)
        {
            HTTPResponse response = null;
            Exception error = null;
            HTTPRequestStates state;
            using var timeout = new CancellationTokenSource(Timeout);
            using var either = CancellationTokenSource.CreateLinkedTokenSource(aborted.Token, timeout.Token);
            try
            {
                using var message = ToMessage();
                using var resp = await Client.SendAsync(message, either.Token).ConfigureAwait(false);
                var data = await resp.Content.ReadAsByteArrayAsync(either.Token).ConfigureAwait(false);
                response = new HTTPResponse((int)resp.StatusCode, resp.ReasonPhrase, data, HTTPResponse.HeadersOf(resp));
                state = HTTPRequestStates.Finished;
            }
            catch (Exception) when (aborted.IsCancellationRequested) { state = HTTPRequestStates.Aborted; }
            catch (Exception e) when (IsConnectTimeout(e)) { state = HTTPRequestStates.ConnectionTimedOut; }
            catch (Exception) when (timeout.IsCancellationRequested) { state = HTTPRequestStates.TimedOut; }
            catch (Exception e)
            {
                state = HTTPRequestStates.Error;
                error = e;
            }
            Post(context, () =>
            {
                State = state;
                Response = response;
                Exception = error;
                Callback?.Invoke(this, response);
            });
        }

        internal static SynchronizationContext CallbackContext() => UnityEngine.StandInPlayer.FrameContext;

        internal static void Post(SynchronizationContext context, Action action) => context.Post(_ => action(), null);

        /// <summary>The message for the mapped address; throws for a host settings.json does not map.</summary>
        internal HttpRequestMessage ToMessage()
        {
            var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Settings.Resolve(Uri));
            message.Options.Set(ConnectTimeoutOption, ConnectTimeout);
            if (RawData != null) message.Content = new ByteArrayContent(RawData);
            foreach (var h in headers)
                if (!message.Headers.TryAddWithoutValidation(h.Key, h.Value)) message.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
            if (IsCookiesEnabled && Cookies.Count > 0)
                message.Headers.TryAddWithoutValidation("Cookie", string.Join("; ", Cookies.Select(c => c.Name + "=" + c.Value)));
            return message;
        }

        static bool IsConnectTimeout(Exception e)
        {
            for (; e != null; e = e.InnerException)
                if (e is TimeoutException) return true;
            return false;
        }

        /// <summary>Opens the connection within the request's ConnectTimeout; past it, a TimeoutException.</summary>
        static async ValueTask<Stream> ConnectAsync(SocketsHttpConnectionContext context, CancellationToken token)
        {
            context.InitialRequestMessage.Options.TryGetValue(ConnectTimeoutOption, out var limit);
            using var within = CancellationTokenSource.CreateLinkedTokenSource(token);
            if (limit > TimeSpan.Zero) within.CancelAfter(limit);
            var socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
            try
            {
                await socket.ConnectAsync(context.DnsEndPoint, within.Token).ConfigureAwait(false);
                return new NetworkStream(socket, true);
            }
            catch (OperationCanceledException) when (!token.IsCancellationRequested)
            {
                socket.Dispose();
                throw new TimeoutException($"connecting to {context.DnsEndPoint} timed out");
            }
            catch
            {
                socket.Dispose();
                throw;
            }
        }
    }
}
