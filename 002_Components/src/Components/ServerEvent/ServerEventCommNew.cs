/*
 * Keeps one process-wide event feed for the logged-in user. A first-login topic disposes any
 * previous connection and opens a Server-Sent Events or WebSocket stream, chosen by a cached
 * dynamic config. Each payload is parsed from EDN into a Message and pushed into one shared
 * subject, which DispatchRawEvent also feeds with injected EDN text. Consumers read EventStream,
 * which keeps only "data" messages. Every event is also checked for a config update at a fixed
 * path; a match replaces the in-memory config and persists it to a cache file for the next
 * connection. The WebSocket path can add a ping/pong heartbeat that reconnects on timeout.
 */
using System;
using System.IO;
using System.Linq;
using Nornerio.Bamboo.Debug;
using Nornerio.CoreData.Pattern.Clojure;
using UniRx;
using Nornerio.Bamboo.PubSub;
using Components.ExceptionUtils;
using Components.LocalEventSystem;
using Components.Topic;
using GameBase;
using GameBase.CrossPlatform;
using GameBase.Http;
using Nornerio.ClojureTool;
using Plugins.Utils;
using static App;
using static Nornerio.ClojureTool.Clj;
using static Nornerio.ClojureTool.ClojureObjectConverter;
using static GameBase.Http.ObservableHttp;
using static Components.ExceptionUtils.ExceptionHelper;
using Components.ServerEvent.WebSocket;

namespace Components.ServerEvent {
    public static class ServerEventCommNew {
        private const string Tag = "#ServerEventCommNew#";
        private const string ApiUrl = "https://sse.events.example";
        private const string wsApiUrl = "wss://ws.events.example";
        private const string DefaultWsLib = "best-http";
        private const string DefaultEventProtocol = "sse";
        private const string eventType = "data";
        private static readonly ISubject<Message> EventSubject = new Subject<Message>();
        /// <summary>
        /// Keywords used to read the :type and :data entries out of each WebSocket frame.
        /// </summary>
        private static readonly object type = Keyword("type");
        private static readonly object data = Keyword("data");
        private static readonly clojure.lang.IFn readEdnFn = Var("clojure.edn", "read-string");

        /// <summary>
        /// Holds the live connection subscription, the config-handler subscription and any
        /// Heartbeat. All of them are disposed together when a new subscription replaces them.
        /// </summary>
        private static CompositeDisposable _currentCommResources;

        /// <summary>
        /// Only a first login opens a stream. Disposing the returned handle ends the topic
        /// subscription but leaves an open stream running.
        /// </summary>
        public static IDisposable Subscribe(PubSub topics) {
            return topics.Subscribe<LoginSuccessTopic>(topic => {
                if (topic.IsUserFirstLogin) {
                    DoSubscribeEvent();
                }
            });
        }

        public static IObservable<object> EventStream => EventSubject.Where(m => m.type == eventType)
            .Select(m => m.data);

        /// <summary>
        /// The text is parsed before OnNext, so malformed EDN throws to the caller and nothing is
        /// emitted.
        /// </summary>
        public static void DispatchRawEvent(string ednStr) {
            EventSubject.OnNext(new Message {
                type = eventType,
                data = ReadEdnStr(ednStr),
            });
        }

        private static void DoSubscribeEvent() {
            // The new CompositeDisposable must exist before CreateStream runs, because CreateWs
            // adds its Heartbeat to it.
            _currentCommResources?.Dispose();
            _currentCommResources = new CompositeDisposable();
            var proc = DynamicConfig.protocol;
            logger.Info?.Log(Tag + " subscribing event stream with protocol: " + (proc ?? "sse(default)"));
            CreateStream(proc, database.CurrentUsername)
                .Subscribe(EventSubject.OnNext)
                .AddTo(_currentCommResources);
            EventStream.Subscribe(DynamicConfig.HandleEvent).AddTo(_currentCommResources);
        }

        private static IObservable<Message> CreateStream(string proc, string user) {
            // Any value other than "ws", including null when no config is cached, selects SSE.
            return proc switch {
                "ws" => CreateWs(user),
                _ => CreateSSE(user),
            };
        }

        private static IObservable<Message> CreateSSE(string userName) {
            // Headers come from an async builder, so the user token is fetched again each time the
            // client invokes it rather than once here.
            var stream = new SseClient(new SseRequest {
                Url = $"{ApiUrl}/{WWW.EscapeURL(userName)}",
                RequestHeadersBuilder = async () => new[] {
                    ednReturnHeader,
                    GetAuthHeader(await App.dataUpdater.GetUserTokenAsync()),
                },
                HeartbeatTimeout = TimeSpan.FromSeconds(20),
            }, false).SetLogger(logger);
            // Every SSE payload is treated as a "data" event. Share lets all subscribers use a
            // single connection.
            return stream.ToObservable()
                .Select(s => new Message {
                    type = eventType,
                    data = ReadEdnStr(s),
                }).Share();
        }

        private static IObservable<Message> CreateWs(string userName) {
            // The tuple is lib, (heartbeat mode, interval seconds, timeout seconds) and the error
            // substrings to swallow.
            var (lib, heartbeat, swallows) = DynamicConfig.webSocket;
            var logTag = $"#websocket# [{userName}]";
            var logger = new Logger {
                Info = App.logger.Info.WithPrefix(logTag),
                Exception = new ExceptionLogger("websocket," + (lib ?? DefaultWsLib), swallows),
                Warning = App.logger.Warning.WithPrefix(logTag),
                Error = App.logger.Error.WithPrefix(logTag),
            };
            logger.Info?.Log($"create with lib: {lib ?? "best-http(default)"} and heartbeat: {heartbeat}");
            var req = new SseRequest {
                Url = $"{wsApiUrl}/{WWW.EscapeURL(userName)}",
                RequestHeadersBuilder = async () => new[] {
                    ednContentHeader,
                    ednReturnHeader,
                    GetAuthHeader(await App.dataUpdater.GetUserTokenAsync())
                },
                HeartbeatTimeout = heartbeat.Item1 == "built-in"
                    ? TimeSpan.FromSeconds(heartbeat.Item2)
                    : (TimeSpan?)null,
            };
            var client = CreateWsClient(lib, req);
            // Each frame must be an EDN map whose :type is a keyword; its name becomes
            // Message.type. For example, {:type :data :data {...}} becomes a "data" message
            // carrying the inner map.
            var stream = client.SetLogger(logger)
                .ToObservable().Select(ReadEdnStr).Select(o =>
                    new Message {
                        type = ClojureObjectConverter.CastKeyword(ClojureObjectConverter.Get(o, type)).Name,
                        data = ClojureObjectConverter.Get(o, data),
                    }).Share();
            switch (heartbeat.Item1) {
                // Only "pull" mode attaches a Heartbeat. It is owned by _currentCommResources, so
                // it ends with the connection.
                case "pull":
                    new Heartbeat(stream, client, TimeSpan.FromSeconds(heartbeat.Item2),
                            TimeSpan.FromSeconds(heartbeat.Item3))
                        .AddTo(_currentCommResources);
                    break;
            }

            return stream;
        }

        private static IWebSocketClient CreateWsClient(string lib, SseRequest req) {
            // A null or unknown lib name falls back to the default library through a single
            // recursive call.
            return lib switch {
                DefaultWsLib => new BestWebSocketClient(req),
                "mono" => new WebSocketClient(req),
                _ => CreateWsClient(DefaultWsLib, req),
            };
        }

        private static object ReadEdnStr(string ednStr) {
            return readEdnFn.invoke(ednStr);
        }

        private struct Message {
            public string type;
            public object data;
        }

        private class ExceptionLogger : IExceptionLogger {
            private readonly string _prefix;
            private readonly string[] _swallows;

            /// <summary>
            /// A null swallows array becomes empty, so every exception is reported.
            /// </summary>
            public ExceptionLogger(string prefix, params string[] swallows) {
                _prefix = prefix;
                _swallows = swallows ?? Array.Empty<string>();
            }

            /// <summary>
            /// In the editor exceptions are logged locally. Otherwise the report is
            /// "prefix,TypeName,Message", e.g. "websocket,mono,IOException,closed", and it is
            /// dropped if it contains any swallow substring such as "IOException".
            /// </summary>
            public void Log(Exception exception) {
                if (FeatureConfig.IsInEditor) {
                    DebugWrapper.LogException(exception);
                    return;
                }

                var content = $"{_prefix},{exception.GetType().Name},{exception.Message}";
                if (_swallows.Any(swallow => content.Contains(swallow))) {
                    return;
                }

                App.Topics.Publish(new Components.Topic.ActionTopic.ActionStatisticsEventTopic(content));
            }
        }

        /// <summary>
        /// Sends a ping after the stream has been quiet for pingInterval and expects a "pull" frame
        /// echoing the ping id. A missing echo triggers a reconnect attempt.
        /// </summary>
        private class Heartbeat : IDisposable {
            private static readonly Message Reset = new() {
                type = "__reset__",
            };
            private CompositeDisposable _disposable;

            public Heartbeat(IObservable<Message> stream, IWebSocketClient client, TimeSpan pingInterval,
                TimeSpan pongTimeout) {
                var resetSignal = new Subject<Message>();
                var pong = stream.Where(s => s.type == "pull")
                    .Select(s => ClojureObjectConverter.CastLong(ClojureObjectConverter.Get(ClojureObjectConverter.Get(s.data, Keyword("ping")), Keyword("id")), -1));
                var outSignal = stream.Merge(resetSignal)
                    .Throttle(pingInterval, Scheduler.MainThreadIgnoreTimeScale)
                    .Scan(0, (acc, m) => m.type == Reset.type ? 0 : acc + 1)
                    .SelectMany(i => {
                        client.SendAsync(BuildPing(i));
                        return pong.Where(s => s == i)
                            .FirstOrDefault()
                            .Timeout(pongTimeout, Scheduler.MainThreadIgnoreTimeScale)
                            .Catch((Exception _) => Observable.Return(-1L));
                    }).Where(i => i < 0).Subscribe(i => {
                        client.Logger?.Error?.Log("heartbeat timeout!");
                        try {
                            client.ConnectAsync();
                        } catch (Exception e) {
                            client.Logger?.Exception?.Log(e);
                        } finally {
                            // Once the client reconnects, the counter restarts from a fresh Reset.
                            _disposable.Add(SendSignalAfterConnected(client, resetSignal));
                        }
                    });

                _disposable = new CompositeDisposable(
                    resetSignal,
                    outSignal,
                    SendSignalAfterConnected(client, resetSignal)
                );
            }

            /// <summary>
            /// Polls every 10 frames until the client reports it can communicate, then emits a
            /// single Reset and completes.
            /// </summary>
            private IDisposable SendSignalAfterConnected(IWebSocketClient client, ISubject<Message> subject) {
                return Observable.IntervalFrame(10).SkipWhile(_ => !client.IsValidForComm)
                    .FirstOrDefault().Subscribe(_ => {
                        subject.OnNext(Reset);
                    });
            }

            /// <summary>
            /// Builds an EDN map with the single key (:ping :with [{:id id}]) and the symbol ? as
            /// its value, sent as its printed form.
            /// </summary>
            private string BuildPing(long id) {
                return Map(
                    clojure.lang.RT.list(Keyword("ping"),
                        Keyword("with"),
                        Vector(Map(
                            Keyword("id"), id
                        ))),
                    clojure.lang.Symbol.intern("?")
                ).ToString();
            }

            public void Dispose() {
                _disposable?.Dispose();
                _disposable = null;
            }
        }

        private static class DynamicConfig {
            public static (string, (string, int, int), string[]) webSocket => SafeInvoke(() => {
                var ws = ClojureObjectConverter.Get(Config, Keyword("ws"));
                var heartbeat = ClojureObjectConverter.Get(ws, Keyword("heartbeat"));
                var lib = ClojureObjectConverter.CastString(ClojureObjectConverter.Get(ws, Keyword("lib")));
                // Missing heartbeat settings default to mode "pull", a 10-second interval and a
                // 5-second timeout.
                var heartbeatTuple = (ClojureObjectConverter.CastString(ClojureObjectConverter.Get(heartbeat, Keyword("mode")), "pull"),
                    ClojureObjectConverter.CastInt(ClojureObjectConverter.Get(heartbeat, Keyword("interval")), 10),
                    ClojureObjectConverter.CastInt(ClojureObjectConverter.Get(heartbeat, Keyword("timeout")), 5));
                var swallows = ClojureObjectConverter.Get(ws, Keyword("swallow-errors"))
                    ?.MapTo<string[]>();

                return (lib, heartbeatTuple, swallows);
            });
            public static string protocol => SafeInvoke(() => ClojureObjectConverter.CastString(ClojureObjectConverter.Get(Config, Keyword("event-protocol"))));
            private static object _config;
            private const string storeKey = "_dynamic_config_comm_";

            /// <summary>
            /// A null load, such as when no cache file exists, is not stored, so the file is read
            /// again on the next access.
            /// </summary>
            private static object Config => _config ??= SafeInvoke<object>(Load);

            private static readonly clojure.lang.IFn GetIn = Var("clojure.core", "get-in");

            /// <summary>
            /// Path for get-in: the first element of :event/when-received, then :db/update,
            /// :dynamic-config and :comm.
            /// </summary>
            private static readonly object[] dynamicConfigPath = {
                Keyword("event", "when-received"),
                0,
                Keyword("db", "update"),
                Keyword("dynamic-config"),
                Keyword("comm")
            };

            /// <summary>
            /// Events without a config at that path are ignored. A found config replaces the cached
            /// one immediately but only affects connections opened later; the current stream is not
            /// rebuilt.
            /// </summary>
            public static void HandleEvent(object rawEvent) {
                var currentConfig = GetIn.invoke(rawEvent, (object)dynamicConfigPath);
                if (currentConfig == null) return;
                _config = currentConfig;
                Store(currentConfig);
            }

            private static void Store(object config) {
                // Written as printed EDN so Load can read it back with the same EDN reader.
                File.WriteAllText(CacheHelper.GetFullPath(storeKey, "cache"), PrnStr(config));
            }

            private static object Load() {
                var path = CacheHelper.GetFullPath(storeKey, "cache");
                if (!File.Exists(path)) return null;
                return ReadEdnStr(File.ReadAllText(path));
            }
        }
    }
}
