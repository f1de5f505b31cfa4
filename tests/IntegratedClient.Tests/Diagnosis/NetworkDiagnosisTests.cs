/*
 * Tests the network diagnosis flow end to end. Publishing a NetworkDiagnoseTopic runs TCP connect
 * probes, shows a row per task in NetworkDiagnoseView and hands the finished report to the topic's
 * Handler. In the foreground test the report reaches the server only after the report button is
 * clicked. In the background test it is sent with no view shown. Dispose clears the server's
 * reports and the "diagnosed" account, so each test starts with no reports.
 */
using System;
using System.Linq;
using Components.NetworkDiagnosis;
using GameServer;
using IntegratedClient.Tests.Accounts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static IntegratedClient.Tests.Accounts.AccountsClient;
using static IntegratedClient.Tests.DataSync.DataSyncTests;

namespace IntegratedClient.Tests.Diagnosis
{
    // The network diagnosis a NetworkDiagnoseTopic asks for (NetworkDiagnoseCtrler), shown in NetworkDiagnoseView
    // and reported to the report server, which the settings map to the stand-in.
    public sealed class NetworkDiagnosisTests : IDisposable
    {
        const string View = "Global UI/NetworkDiagnose";
        readonly AccountsClient client = new AccountsClient("diagnosed");

        public void Dispose()
        {
            client.Dispose();
            Server.NetworkReports.Clear();
            Server.Accounts.Remove("diagnosed");
        }

        /// <summary>
        /// The first task targets the port the client's server listens on, so its connect succeeds.
        /// The second uses FreePort(), where no listener is expected, so it fails. A new array is
        /// built on each call.
        /// </summary>
        DiagnoseTask[] Tasks() => new[]
        {
            new DiagnoseTask { Name = "stand-in", Target = "127.0.0.1", Type = DiagnoseType.TcpConnect, Port = client.Port },
            new DiagnoseTask { Name = "closed", Target = "127.0.0.1", Type = DiagnoseType.TcpConnect, Port = FreePort() },
        };

        /// <summary>
        /// Rows under contentRoot follow the order of Tasks(), so row 0 is the reachable task and
        /// row 1 the closed one.
        /// </summary>
        static string Row(int i, string field) =>
            Find(View + "/contentRoot").transform.GetChild(i).Find(field).GetComponent<Text>().text;

        [Fact]
        public void A_reachable_and_an_unreachable_address_are_shown_and_reported()
        {
            StandInPlayer.RunFrame();
            DiagnoseReport report = null;
            (string, bool)? first = null;
            // The ??= keeps only the first model published, so later models carrying results do
            // not overwrite it.
            using var shown = App.viewModelPubsub.Subscribe<NetworkDiagnoseView.Model>(m => first ??= (m.Tasks[0].status.ToString(), m.OnClickReport != null));
            App.Topics.Publish(new NetworkDiagnoseTopic { Tasks = Tasks(), AdditionInfos = new[] { ("user", "diagnosed") }, Handler = r => report = r });
            RunUntil(() => report != null);

            // The rows are shown running, with no report to send, before a probe's result; a probe of this
            // machine may finish at once, before any frame.
            Assert.Equal(("Running", false), first);
            Assert.Equal("stand-in", Row(0, "txtName"));
            Assert.Equal(new[] { true, false }, report.Results.Select(r => r.Succeed));
            Assert.Equal(("Succeed", "Failed"), (Row(0, "txtStatus"), Row(1, "txtStatus")));
            Assert.StartsWith($"connect 127.0.0.1:{client.Port}: ", Row(0, "txtContent"));
            // The diagnosis alone sends nothing; only the click below submits the report.
            Assert.Empty(Server.NetworkReports);
            Click(View + "/btnReport/btn");
            RunUntil(() => MessageShown() == "诊断报告已提交");
            var sent = Server.NetworkReports.Single();
            Assert.Contains("user: diagnosed", sent);
            Assert.Contains($"[ok] stand-in 127.0.0.1 TcpConnect", sent);
            Assert.Contains($"[failed] closed 127.0.0.1 TcpConnect", sent);

            Click(View + "/btnCancel/btn");
            Assert.Null(Find(View));
        }

        [Fact]
        public void A_background_diagnosis_reports_at_once_unseen_and_a_task_without_a_target_fails()
        {
            StandInPlayer.RunFrame();
            // Take(1) keeps only the reachable task. The appended DiagnoseTask has no name or
            // target, which the report prints as blanks, the Default type and "no target".
            App.Topics.Publish(new NetworkDiagnoseTopic { Background = true, Tasks = Tasks().Take(1).Append(new DiagnoseTask()).ToArray() });
            RunUntil(() => Server.NetworkReports.Count == 1);
            Assert.Null(Find(View));
            Assert.Contains("[ok] stand-in", Server.NetworkReports[0]);
            Assert.Contains("[failed]   Default\n  no target", Server.NetworkReports[0]);
        }
    }
}
