/*
 * Runs the checks a diagnosis task asks for and folds them into one report result. Run picks the
 * checks from the task's type flags, with Default meaning a ping alone, and hands each to Check,
 * which records the check's detail line, or the base exception's message when it throws, and turns
 * a throw into a failure. The checks run one after another in a fixed order: ping, route, connect.
 * The result succeeds unless a chosen check fails, and a failure does not stop the later checks.
 * Every network wait in Ping, TraceRoute and TcpConnect is bounded by TimeoutMs.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Components.NetworkDiagnosis {
    /// <summary>
    /// Runs the checks of a diagnosis task over the network: pings, a trace of the route (pings with a growing
    /// time to live) and a TCP connect. Each check gives whether it succeeded and a line that says what it saw.
    /// </summary>
    public static class NetworkProbe {
        public const int TimeoutMs = 3000;
        public const int PingCount = 3;
        public const int MaxHops = 30;
        public const int DefaultPort = 443;

        public static async Task<DiagnoseReport.Result> Run(DiagnoseTask task) {
            var result = new DiagnoseReport.Result { Task = task };
            // With no target, no check runs and Succeed is never set here; "no target" is the only
            // detail.
            if (string.IsNullOrEmpty(task.Target)) {
                result.Details.Add("no target");
                return result;
            }
            // Any value other than Default is read as flags, so Ping | TcpConnect runs both, ping
            // first.
            var checks = task.Type == DiagnoseType.Default ? DiagnoseType.Ping : task.Type;
            // &= keeps false once it is set, and each check is awaited before the &= runs, so a
            // failure never skips the checks after it.
            var succeed = true;
            if (checks.HasFlag(DiagnoseType.Ping)) succeed &= await Check(result, () => Ping(task.Target));
            if (checks.HasFlag(DiagnoseType.TraceRoute)) succeed &= await Check(result, () => TraceRoute(task.Target));
            if (checks.HasFlag(DiagnoseType.TcpConnect))
                succeed &= await Check(result, () => TcpConnect(task.Target, task.Port > 0 ? task.Port : DefaultPort));
            result.Succeed = succeed;
            return result;
        }

        /// <summary>
        /// Adds exactly one detail line per check, whether the check returns or throws;
        /// GetBaseException reaches the innermost exception's message.
        /// </summary>
        private static async Task<bool> Check(DiagnoseReport.Result result, Func<Task<(bool ok, string detail)>> check) {
            try {
                var (ok, detail) = await check();
                result.Details.Add(detail);
                return ok;
            } catch (Exception e) {
                result.Details.Add(e.GetBaseException().Message);
                return false;
            }
        }

        public static async Task<(bool ok, string detail)> Ping(string host) {
            using var ping = new Ping();
            var times = new long[PingCount];
            var received = 0;
            for (var i = 0; i < PingCount; i++) {
                var reply = await ping.SendPingAsync(host, TimeoutMs);
                // Only successful replies fill times, packed from the front, so the average covers
                // just the answered pings: replies of 20 ms, none and 40 ms give "2/3 answered, 30
                // ms".
                if (reply.Status == IPStatus.Success) times[received++] = reply.RoundtripTime;
            }
            return received == 0
                ? (false, $"ping {host}: {PingCount} sent, none answered")
                : (true, $"ping {host}: {received}/{PingCount} answered, {times.Take(received).Average():0} ms");
        }

        public static async Task<(bool ok, string detail)> TraceRoute(string host) {
            using var ping = new Ping();
            var hops = new System.Collections.Generic.List<string>();
            for (var ttl = 1; ttl <= MaxHops; ttl++) {
                // Each round raises the time to live by one, with don't-fragment set and a 32-byte
                // payload. A timed-out round records "*"; any other status records the reply
                // address, which becomes empty text in the joined line when Address is null.
                var reply = await ping.SendPingAsync(host, TimeoutMs, new byte[32], new PingOptions(ttl, true));
                hops.Add(reply.Status == IPStatus.TimedOut ? "*" : reply.Address?.ToString());
                if (reply.Status == IPStatus.Success)
                    return (true, $"route to {host}: {string.Join(" > ", hops)}");
            }
            return (false, $"route to {host}: {string.Join(" > ", hops)} (not reached in {MaxHops} hops)");
        }

        public static async Task<(bool ok, string detail)> TcpConnect(string host, int port) {
            using var client = new TcpClient();
            var clock = Stopwatch.StartNew();
            var connect = client.ConnectAsync(host, port);
            // WhenAny races the connect against a timer. If the timer wins, the method returns
            // without awaiting the connect, and the using disposes the client.
            if (await Task.WhenAny(connect, Task.Delay(TimeoutMs)) != connect)
                return (false, $"connect {host}:{port}: no answer in {TimeoutMs} ms");
            // Awaiting the finished connect rethrows its failure, which Check turns into a failed
            // detail. The elapsed time counts from before ConnectAsync started.
            await connect;
            return (true, $"connect {host}:{port}: {clock.ElapsedMilliseconds} ms");
        }
    }
}
