/*
 * Keeps a server-sent event stream open over one reused EventSource and reconnects it itself. The
 * constructor chains private Setup steps that attach handlers for reporting, logging, reconnect on
 * error, delay reset, heartbeat, compression, message and error forwarding and state tracking,
 * then opens the request last so every handler is in place first. Errors, failed opens and
 * heartbeat timeouts all go to ReOpen, which closes the stream, waits a growing delay and reopens
 * it, while a successful open resets that delay. Callers attach processors, a state watcher and a
 * logger after construction, and Dispose cancels the shared token that ends pending reconnects.
 */
using BestHTTP.ServerSentEvents;
using System.Text;
using Nornerio.Bamboo.Debug;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BestHTTP;
using UniRx;


namespace Components.ServerEvent {
    public class SseClient : IDisposable {
        private const string Tag = "#SseClient#";

        /// <summary>
        /// Times of recent reconnects in UTC ticks; null unless trackReconnect was passed, and set
        /// back to null once compression has been turned off, which stops the tracking.
        /// </summary>
        private List<long> reconnectTracker;

        /// <summary>
        /// Cancelled only by Dispose; every awaited delay in ReOpen uses it, so cancelling ends the
        /// reconnect loop.
        /// </summary>
        private CancellationTokenSource cts;
        /// <summary>
        /// Optional; every log call uses null-conditional access, so a null logger or a null level
        /// simply drops the line.
        /// </summary>
        private Logger logger;

        private Action<string> messageProcessor;

        private Action<string, Exception> exceptionProcessor;

        private Action<SseConnectionState, SseConnectionState> onConnectionStateChanged;

        /// <summary>
        /// Seconds ReOpen waits before reopening; starts at ReconnectDelayInit, grows through
        /// ReconnectDelayIncFn after each reopen attempt and returns to the initial value on each
        /// successful open.
        /// </summary>
        private float reconnectDelaySeconds;

        private SseConnectionState _connectionState
            ;

        /// <summary>
        /// Set to Connecting by the constructor, Reconnecting by ReOpen and Connected when the
        /// stream reaches Open; the watcher is called only when the value actually changes.
        /// </summary>
        public SseConnectionState ConnectionState {
            get => _connectionState;
            private set {
                if (_connectionState == value) return;
                var oldVal = _connectionState;
                _connectionState = value;
                onConnectionStateChanged?.Invoke(oldVal, value);

            }
        }

        private SseRequest request;

        EventSource eventSource;

        public SseClient(SseRequest request, bool trackReconnect = false) {
            this.request = request;
            if (trackReconnect) reconnectTracker = new List<long>();
            eventSource = new EventSource(new Uri(this.request.Url));
            cts = new CancellationTokenSource();
            // The watcher can only be attached after the constructor returns, so it never sees
            // this first Connecting value.
            ConnectionState = SseConnectionState.Connecting;
            // Handlers run in the order they are attached, so on an error the report and log
            // handlers run before ReOpen and the error processor runs after it; opening comes last
            // so no event arrives before its handler exists.
            SetupReport()
                .SetupLog()
                .SetupErrorReconnect()
                .SetupInitReconnectTime()
                .SetupHeartbeatReconnect()
                .SetupResponseCompression()
                .SetupMessageProcess()
                .SetupErrorProcess()
                .SetupStateChangedWatcher()
                .SetupRequestAndOpen();
        }

        /// <summary>
        /// The field is read each time a message arrives, so a processor set after the connection
        /// opened still gets the following messages.
        /// </summary>
        public SseClient SetMessageProcessor(Action<string> processor) {
            messageProcessor = processor;
            return this;
        }

        public SseClient SetErrorProcessor(Action<string, Exception> processor) {
            exceptionProcessor = processor;
            return this;
        }

        public SseClient SetConnectionStateChangeWatcher(Action<SseConnectionState, SseConnectionState> watcher) {
            onConnectionStateChanged = watcher;
            return this;
        }

        public SseClient SetLogger(Logger logger) {
            this.logger = logger;
            return this;
        }

        /// <summary>
        /// 启动连接
        /// <para>on close/error</para>
        /// <para>close request|stream</para>
        /// </summary>
        async void ReOpen()
        {
            ConnectionState = SseConnectionState.Reconnecting;
            // Example: with reconnects at 0, 10, 20, 30 and 40 seconds, the fifth entry makes
            // Count 5 and checkValue the entry from 0 seconds, which is less than a minute old, so
            // compression is turned off for later opens.
            if (request.CompressResponse && reconnectTracker != null) {
                reconnectTracker.Add(DateTime.UtcNow.Ticks);
                if (reconnectTracker.Count > 4) {
                    var checkValue = reconnectTracker[reconnectTracker.Count - 4 - 1];
                    if (checkValue > DateTime.UtcNow.Ticks - TimeSpan.TicksPerMinute) {
                        request.CompressResponse = false;
                        reconnectTracker = null;
                        logger?.Error?.Log(BuildLog("1分钟内重连超过5次，禁用压缩传输！"));
                        App.uniReport.ReportStatisticsEvent("SSEException", "DisableCompress");
                    }
                }
            }

            try {
                var es = eventSource;
                // Close is called again every 5 ms until the library reports Closed, so the reopen
                // never starts on a stream that is still shutting down.
                while (es.State != States.Closed) {
                    es.Close();
                    await Task.Delay(TimeSpan.FromMilliseconds(5), cts.Token);
                }

                logger?.Warning?.Log(BuildLog($"Wait {reconnectDelaySeconds} seconds for Reconnecting"));

                // The delay grows only after a reopen was issued; if the token is cancelled during
                // the wait, the continuation does not run and the await ends in
                // TaskCanceledException.
                await Task.Delay((int)(reconnectDelaySeconds * 1000), cts.Token).ContinueWith(_ => {
                    logger?.Warning?.Log(BuildLog("Reconnecting"));
                    SetupRequestAndOpen();
                    reconnectDelaySeconds = request.ReconnectDelayIncFn(reconnectDelaySeconds);
                }, cts.Token);
            } catch (TaskCanceledException e) {
                logger?.Error?.Log(BuildLog("Canceled"));
                logger?.Error?.Log(BuildLog(e.Message));
            } catch (Exception e) {
                logger?.Error?.Log(BuildLog(e.Message));
                // The next attempt waits the delay too, so an error that repeats at once does not
                // recurse; a dispose in the meantime ends the attempts.
                await Task.Delay((int)(reconnectDelaySeconds * 1000));
                if (!cts.IsCancellationRequested) ReOpen();
            }
        }

        /// <summary>
        /// Prefixes every log line with the tag and the request URL so lines from several clients
        /// can be told apart.
        /// </summary>
        private string BuildLog(string logStr) {
            return $"{Tag} url:{request.Url} {logStr}";
        }


        /// <summary>
        /// Reuses the same EventSource and internal request on every open; headers are rebuilt
        /// through the awaited RequestHeadersBuilder each time, and Accept-Encoding follows
        /// CompressResponse, which ReOpen may have switched off.
        /// </summary>
        private async void SetupRequestAndOpen() {
            var es = eventSource;
            try {
                es.InternalRequest.MethodType = request.Method;
                foreach (var header in await request.RequestHeadersBuilder())
                    es.InternalRequest.SetHeader(header.Key, header.Value);
                if (request.CompressResponse)
                    es.InternalRequest.SetHeader("Accept-Encoding", "deflate, gzip");
                else
                    es.InternalRequest.SetHeader("Accept-Encoding", "identity");
                es.Open();
            } catch (TaskCanceledException e) {
                logger?.Error?.Log(BuildLog("Canceled"));
                logger?.Error?.Log(BuildLog(e.Message));
            } catch (Exception e) {
                logger?.Error?.Log(BuildLog(e.Message));
                ReOpen();
            }
        }

        /// <summary>
        /// OnOpen时检查Response是否支持压缩
        /// </summary>
        private SseClient SetupResponseCompression() {
            eventSource
                .OnOpen += s => {
                // MinDecompressLength is changed only when the server actually answered with gzip
                // content-encoding; the log shows both what was asked for and what came back.
                if (s.InternalRequest.Response is EventSourceResponse eventSourceResponse) {
                    var gzip = eventSourceResponse.HasHeaderWithValue("content-encoding", "gzip");
                    if (gzip) eventSourceResponse.MinDecompressLength = 8;
                    logger?.Info?.Log(BuildLog(
                        $"[compression] response compressed: {request.CompressResponse},{gzip}"));
                }
            };

            return this;
        }


        private SseClient SetupMessageProcess() {
            eventSource.OnMessage += ProcessMessage;
            return this;
        }

        private SseClient SetupErrorProcess() {
            eventSource.OnError += ProcessError;
            return this;
        }

        private SseClient SetupStateChangedWatcher() {
            eventSource.OnStateChanged += OnStateChanged;
            return this;
        }

        private SseClient SetupInitReconnectTime() {
            reconnectDelaySeconds = request.ReconnectDelayInit;
            // Each successful open resets the backoff, so only consecutive failed attempts make
            // the delay grow.
            eventSource.OnOpen += _ => { reconnectDelaySeconds = request.ReconnectDelayInit; };
            return this;
        }

        private SseClient SetupErrorReconnect() {
            // Returning false from OnRetry declines the library's own retry, leaving reconnection
            // to ReOpen.
            eventSource.OnRetry += _ => false;
            eventSource.OnError += (_, s) => { ReOpen(); };
            return this;
        }

        private SseClient SetupHeartbeatReconnect() {
            // Without a HeartbeatTimeout no timer is set up, so an idle stream is never reopened
            // for silence.
            if (request.HeartbeatTimeout == null)
                return this;

            var es = eventSource;
            var timeoutTracker = Disposable.Empty;
            // Each comment or message pushes a value into this subject; Timeout errors when none
            // arrives within HeartbeatTimeout, which is logged and triggers ReOpen.
            var trackerSubject = new Subject<DateTime>();
            // A new timeout subscription is made on each open and kept in the shared
            // timeoutTracker variable, which the Closing handler disposes so a closed stream
            // cannot fire a late timeout.
            es.OnOpen += a => {
                timeoutTracker = trackerSubject
                    .Timeout(request.HeartbeatTimeout.Value, Scheduler.MainThreadIgnoreTimeScale)
                    .Subscribe(_ => { }, ex => {
                        logger?.Warning?.Log(BuildLog("HeartbeatTimeout"));
                        ReOpen();
                    });
            };
            es.OnStateChanged += (_, __, newState) => {
                if (States.Closing == newState) timeoutTracker.Dispose();
            };
            es.OnComment += (_, __) => trackerSubject.OnNext(DateTime.UtcNow);
            es.OnMessage += (_, __) => trackerSubject.OnNext(DateTime.UtcNow);
            return this;
        }

        private SseClient SetupReport() {
            var es = eventSource;
            es.OnOpen += s => {
                GA.Report(GADesigns.ServerEventSubcribe, "true");
            };
            es.OnClosed += s => {
                GA.Report(GADesigns.ServerEventSubcribe, "false");
            };
            // HandleError only reports a classified error code; reconnecting is done by the
            // handler added in SetupErrorReconnect.
            es.OnError += HandleError;

            return this;
        }

        private SseClient SetupLog() {
            var es = eventSource;
            #region EventHandlers

            es.OnOpen += s => logger?.Info?.Log(BuildLog($"OnOpen"));
            es.OnClosed += s => logger?.Info?.Log(BuildLog($"OnClosed"));

            es.OnMessage += (s, message) => logger?.Info?.Log(BuildLog($"{"OnMessage"}: {message}"));

            es.OnStateChanged +=
                (s, oldState, newState) =>
                    logger?.Info?.Log(BuildLog($"{"OnStateChanged"}: {oldState} => {newState}"));
            es.OnError += (s, error) =>
                logger?.Error?.Log(BuildLog($"{"OnError"}:{error} {es.InternalRequest?.Exception}"));

            es.OnComment += (s, comment) => logger?.Info?.Log(BuildLog($"{"OnComment"}:" + comment));

            #endregion

            return this;
        }

        /// <summary>
        /// Turns an error into one short code, checked in this order: missing event-stream
        /// Content-Type, a finished request with a bad status, a timeout, known exception texts,
        /// then exception type and message; no internal request gives Unknown_Error. Example: a
        /// request finished with 503 and message "Service Unavailable" reports
        /// RESPONSE_CODE_INVALID:503-Service Unavailable.
        /// </summary>
        private void HandleError(EventSource eventSource, string error) {
            var @internal = eventSource.InternalRequest;
            // Captured while this handler runs, before ReOpen, attached later, starts closing the
            // stream.
            var state = eventSource.State.ToString();
            var host = eventSource.Uri.Host;
            string errorMsg = null;
            if (error != null && error.Contains("No Content-Type header with value 'text/event-stream' present")) {
                errorMsg = "Error_Connect_Server_Res_Header_Missing";
            }
            else if (@internal != null) {
                if (@internal.State == HTTPRequestStates.Finished) {
                    var responseMsg = @internal.Response.Message;
                    errorMsg = $"RESPONSE_CODE_INVALID:{@internal.Response.StatusCode}-{responseMsg}";
                }
                else if (@internal.State == HTTPRequestStates.TimedOut || @internal.State == HTTPRequestStates.ConnectionTimedOut)
                    errorMsg = @internal.State.ToString();
                else if (@internal.Exception != null) {
                    var exceptionMsg = @internal.Exception.Message;
                    if (exceptionMsg.Contains("RST_STREAM"))
                        errorMsg = "RST_STREAM";
                    else if (exceptionMsg.Contains("No close_notify alert received before connection closed"))
                        errorMsg = "Close_Notify_Missing";
                    else if (exceptionMsg.Contains("Network subsystem is down"))
                        errorMsg = "Network_Subsystem_Down";
                    else if (exceptionMsg.Contains("Could not resolve host"))
                        errorMsg = "Error_Resolve_Host";
                    else 
                        errorMsg = $"{@internal.Exception.GetType().Name}:{exceptionMsg}";
                }
                else errorMsg = $"Unknown_{@internal.State}";

            }

            errorMsg ??= $"Unknown_Error";
            App.uniReport.ReportStatisticsEvent("SSEException", host, state, errorMsg);
        }
        
        private void ProcessMessage(EventSource es, Message msg) {
            // Only the message Data text is passed on; other message fields are dropped.
            messageProcessor?.Invoke(msg.Data);
        }

        private void ProcessError(EventSource es, string error) {
            // Passes the internal request's exception, which is null when there is no internal
            // request or it holds no exception.
            exceptionProcessor?.Invoke(error, es.InternalRequest?.Exception);
        }

        private void OnStateChanged(EventSource es, States oldState, States newState) {
            // Only Open is mapped here; Reconnecting is set by ReOpen, and other library states
            // leave ConnectionState unchanged.
            if (newState == States.Open)
                ConnectionState = SseConnectionState.Connected;
        }

        /// <summary>
        /// The token is cancelled, so a ReOpen waiting on a delay, or one that starts later, ends
        /// as canceled instead of reconnecting.
        /// </summary>
        public void Dispose() {
            // Cancelling before closing means a ReOpen set off by this close already finds the
            // token cancelled.
            cts?.Cancel();
            eventSource?.Close();
            logger?.Info?.Log(BuildLog("Disposed"));
        }
    }

}
