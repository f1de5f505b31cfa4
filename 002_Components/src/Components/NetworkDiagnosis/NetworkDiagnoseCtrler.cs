using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Components.Network;
using Nornerio.Bamboo.PubSub;
using Nornerio.Protocol.HTTP;
using TaskModel = Components.NetworkDiagnosis.NetworkDiagnoseView.Model.Task;

namespace Components.NetworkDiagnosis {
    /// <summary>
    /// Runs the diagnosis a NetworkDiagnoseTopic asks for: its tasks one after another, each row of
    /// NetworkDiagnoseView following its task unless the run is in the background. The report goes to the
    /// topic's handler, and to the report servers: at once for a background run, when the player asks for a
    /// shown one. A topic that comes while a run is under way joins it, unless it asks for a new run.
    /// </summary>
    public class NetworkDiagnoseCtrler : SubCtrler {
        private Run _running;

        private class Run {
            public NetworkDiagnoseTopic Topic;
            public List<TaskModel> Rows;
            public bool Stopped;
        }

        protected override IEnumerable<IDisposable> SubscribeTopic(PubSub topics) {
            yield return topics.Subscribe<NetworkDiagnoseTopic>(topic => _ = Diagnose(topic));
        }

        private async Task Diagnose(NetworkDiagnoseTopic topic) {
            if (_running != null && !topic.RunNew) {
                if (!topic.Background) await Show(_running, null);
                return;
            }
            if (_running != null) _running.Stopped = true;
            var run = _running = new Run {
                Topic = topic,
                Rows = topic.Tasks.Select(t => new TaskModel { id = t.Name, status = TaskModel.Status.Running }).ToList(),
            };
            if (!topic.Background) await Show(run, null);
            var report = new DiagnoseReport();
            if (topic.AdditionInfos != null) report.AdditionInfos.AddRange(topic.AdditionInfos);
            for (var i = 0; i < topic.Tasks.Length; i++) {
                var result = await NetworkProbe.Run(topic.Tasks[i]);
                if (run.Stopped) return;
                report.Results.Add(result);
                run.Rows[i].status = result.Succeed ? TaskModel.Status.Succeed : TaskModel.Status.Failed;
                run.Rows[i].content = string.Join("\n", result.Details);
                if (!topic.Background) await Show(run, null);
            }
            _running = null;
            topic.Handler?.Invoke(report);
            if (topic.Background) await SendReport(report);
            else await Show(run, report);
        }

        /// <summary>The view of the run; with the report, the player may send it or run the tasks again.</summary>
        private Task Show(Run run, DiagnoseReport report) => PushToView(new NetworkDiagnoseView.Model {
            Show = true,
            Tasks = run.Rows,
            OnClickClose = () => {
                run.Stopped = true;
                if (_running == run) _running = null;
                PushToViewNoBlocking(new NetworkDiagnoseView.Model { Show = false });
            },
            OnClickReport = report == null ? (Action)null : () => _ = SendAndShow(run, report),
            OnClickReRun = report == null ? (Action)null : () => _ = Diagnose(new NetworkDiagnoseTopic {
                Tasks = run.Topic.Tasks, AdditionInfos = run.Topic.AdditionInfos, Handler = run.Topic.Handler, RunNew = true,
            }),
        });

        private async Task SendAndShow(Run run, DiagnoseReport report) {
            var sent = await SendReport(report);
            await MessageBox.ShowMessage(sent ? "诊断报告已提交" : "诊断报告提交失败，请稍后再试");
        }

        /// <summary>Posts the report's text to the report servers in their order until one takes it.</summary>
        public static async Task<bool> SendReport(DiagnoseReport report) {
            var body = Encoding.UTF8.GetBytes(report.Text);
            foreach (var server in Services.ReportServers) {
                try {
                    var response = await BestHttpProxy.RequestDelegate(new HttpRequest(new Uri(server), HttpMethod.Post, body,
                        new[] { new KeyValuePair<string, string>("Content-Type", "text/plain; charset=utf-8") }, null, null));
                    if (response.GetStatusCode() == 200) return true;
                } catch (Exception e) {
                    DebugWrapper.LogExceptionWithExtraMessage(e, "network report to " + server);
                }
            }
            return false;
        }
    }
}
