using System;
using Components.ServerEvent;
using Components.Parsers.Json;
using Components.Topic;
using Nornerio.CoreData.Events.Extends.Legacy;
using UniRx;

namespace Components.TaskList {
    public partial class TaskListCtrler {
        /// <summary>Asks the event server for the user's task progresses (its prop-task state); they replace the list.</summary>
        public void PullPropTaskList() =>
            ServerEventComm.QueryTask(App.database.CurrentUsername)
                .Select(JsonSmartParser.Parse<TaskProgressEvent[]>)
                .Subscribe(tasks => App.Topics.Publish(new TaskProgressesSyncedTopic(tasks ?? new TaskProgressEvent[0])),
                    e => DebugWrapper.LogExceptionWithExtraMessage(e, "任务列表同步失败"));
    }
}
