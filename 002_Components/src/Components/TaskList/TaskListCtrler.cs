using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Components.Topic;
using Nornerio.Bamboo.PubSub;
using Nornerio.CoreData.Events.Extends.Legacy;

namespace Components.TaskList {
    /// <summary>
    /// The task list's part of the GlobalDefault controller: the progresses of the user's tasks as the event
    /// server pushes them (TaskProgressUpdateTopic, TaskProgressesSyncedTopic), one per task prop, shown by the
    /// entrance button with the count of those not seen yet, and by the window it opens.
    /// </summary>
    public partial class TaskListCtrler : SubCtrler {
        private readonly List<TaskProgressEvent> _tasks = new List<TaskProgressEvent>();
        private int _unread;
        private bool _isWindowShown;

        protected override IEnumerable<IDisposable> SubscribeTopic(PubSub topics) {
            yield return topics.Subscribe<TaskProgressUpdateTopic>(async topic => PushModels(await HandleTaskEvent(topic.TaskProgressEvent, topic.IsExpiredByServer)));
            yield return topics.Subscribe<TaskProgressesSyncedTopic>(topic => {
                _tasks.Clear();
                _unread = 0;
                foreach (var e in topic.TaskProgressEvents) Keep(e, false);
                PushModels(Models());
            });
        }

        /// <summary>Keeps the task's progress (an expired one leaves the list) and gives the models that show it.</summary>
        public Task<object[]> HandleTaskEvent(TaskProgressEvent taskEvent, bool isExpiredByServer = false) {
            Keep(taskEvent, isExpiredByServer);
            return Task.FromResult(Models());
        }

        private void Keep(TaskProgressEvent taskEvent, bool expired) {
            var at = _tasks.FindIndex(t => t.taskPropId == taskEvent.taskPropId);
            if (expired) {
                if (at >= 0) _tasks.RemoveAt(at);
                return;
            }
            if (at >= 0) _tasks[at] = taskEvent;
            else _tasks.Add(taskEvent);
            if (!_isWindowShown) _unread++;
        }

        private object[] Models() {
            var models = new List<object> {
                new TaskListEntranceView.Model {
                    IsShow = _tasks.Count > 0,
                    UnreadCount = _unread,
                    status = TaskListEntranceView.Status.List,
                    OnClick = ShowWindow,
                },
            };
            if (_isWindowShown) models.Add(WindowModel());
            return models.ToArray();
        }

        private TaskListWindow.Model WindowModel() => new TaskListWindow.Model {
            isShow = _isWindowShown && _tasks.Count > 0,
            taskModels = _tasks.Select(t => new TaskProgressModel {
                Title = t.taskAddition?.title ?? t.taskProgressName,
                ProgressName = t.taskProgressName,
                Finished = t.taskFinished,
                Target = t.taskTarget,
            }).ToList(),
            IsShowMoreTask = () => Task.FromResult(false),
            OnShow = () => { },
            OnClose = () => {
                _isWindowShown = false;
                PushToViewNoBlocking(new TaskListWindow.Model { isShow = false });
            },
        };

        private void ShowWindow() {
            _isWindowShown = true;
            _unread = 0;
            PushModels(Models());
        }

        private void PushModels(IEnumerable<object> models) {
            foreach (var model in models) PushToViewNoBlocking(model);
        }
    }
}
