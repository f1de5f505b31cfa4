/*
 * Static catalogue of the backend services checked by network diagnosis, each a display name and a
 * host. It also offers a helper that turns a service into a DiagnoseTask, and a list of report
 * endpoints.
 */
using NetUtilities;

namespace Components.NetworkDiagnosis {
    public static class Services {
        public struct Service {
            public string Name;
            public string Host;
        }

        /// <summary>
        /// Each property builds a new Service value on every read, so callers get independent
        /// copies of the struct.
        /// </summary>
        public static Service Auth => new Service() {
            Name = "登录认证服务",
            Host = "auth.platform-host.example"
        };

        public static Service Prop => new Service() {
            Name = "道具服务",
            Host = "prop.platform-host.example"
        };

        public static Service User => new Service() {
            Name = "数据存储服务",
            Host = "user.platform-host.example"
        };

        public static Service Api => new Service() {
            Name = "接口服务",
            Host = "api.platform-host.example"
        };

        public static Service Pay => new Service() {
            Name = "支付服务",
            Host = "pay.platform-host.example"
        };

        public static Service GameList => new Service() {
            Name = "游戏列表服务",
            Host = "gamelist.platform-host.example"
        };

        public static Service NewGame => new Service() {
            Name = "游戏场服务",
            Host = "game.platform-host.example"
        };

        public static Service NewGameSse => new Service() {
            Name = "游戏消息服务",
            Host = "gamesse.platform-host.example"
        };

        public static Service Sse => new Service() { Name = "消息服务", Host = "sse.platform-host.example" };

        /// <summary>
        /// Name becomes the task's name and Host its target, and the type defaults to Ping;
        /// Services.Auth.ToDiagnoseTask() therefore yields a Ping task against the auth host.
        /// </summary>
        public static DiagnoseTask ToDiagnoseTask(this Service service, DiagnoseType diagnoseType = DiagnoseType.Ping)
            => new DiagnoseTask() {
                Name = service.Name,
                Target = service.Host,
                Type = diagnoseType
            };

        /// <summary>
        /// Eight report URLs that mix named hosts and numeric addresses, all on the /network path.
        /// </summary>
        public static readonly string[] ReportServers = {
            "http://report1.platform-host.example/network",
            "http://203.0.113.10/network",
            "http://report1.alt-host.example/network",
            "http://203.0.113.11/network",
            "http://report2.platform-host.example/network",
            "http://203.0.113.12/network",
            "http://report2.alt-host.example/network",
            "http://203.0.113.13/network",
        };
    }
}
