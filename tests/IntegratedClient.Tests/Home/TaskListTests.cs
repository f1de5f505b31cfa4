/*
 * Publishes task-progress topics into a home-scene app and reads back the task list entrance and
 * window. Task builds a progress event keyed by its prop id. Push publishes the event and runs a
 * frame so the list takes it. Rows reads each row view's last text, the progress name with
 * finished over target. Opening the window clears the unread count, and a sync topic replaces the
 * whole list.
 */
using System;
using System.Linq;
using Components.TaskList;
using Components.Topic;
using Nornerio.CoreData.Events.Extends.Legacy;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static IntegratedClient.Tests.Home.HomeClient;

namespace IntegratedClient.Tests.Home
{
    // The task list: the progresses of the user's tasks as the event server pushes them (TaskProgressUpdateTopic)
    // go to TaskListCtrler, whose entrance button counts those not seen and opens the window of their rows.
    public sealed class TaskListTests : IDisposable
    {
        readonly HomeApp app = new HomeApp();

        public void Dispose() => app.Dispose();

        /// <summary>
        /// Rows are matched by taskPropId; the title becomes the row object's name, and the target
        /// defaults to 3.
        /// </summary>
        static TaskProgressEvent Task(string prop, string title, long finished, long target = 3) => new TaskProgressEvent
        {
            eventAppName = TaskEventName.MiniGames, taskPropId = prop, taskFinished = finished, taskTarget = target,
            taskProgressName = "对局", taskAddition = new TaskAddition { title = title },
        };

        static void Push(TaskProgressEvent e, bool expired = false)
        {
            App.Topics.Publish(new TaskProgressUpdateTopic(e, expired));
            HomeApp.Frames(1);
        }

        /// <summary>
        /// Takes the last Text under each row view, which holds the progress name and
        /// finished/target; 1 finished of 3 reads as the name followed by 1/3.
        /// </summary>
        static string[] Rows() => Find("Global UI/TaskListWindow").GetComponentsInChildren<TaskProgressView>()
            .Select(v => v.GetComponentsInChildren<Text>().Last().text).ToArray();

        [Fact]
        public void The_task_list_shows_the_tasks_pushed()
        {
            Push(Task("p1", "打三局", 1));
            Push(Task("p2", "赢一局", 0, 1));
            Assert.True(Find("Global UI/TaskListEntrance/listBtn").activeSelf);
            Assert.True(Find("Global UI/TaskListEntrance/unreadTipGO").activeSelf);
            // Two distinct unseen tasks give an unread count of 2.
            Assert.Equal("2", Text("Global UI/TaskListEntrance/unreadTipText"));

            Click("Global UI/TaskListEntrance/listBtn/btn");
            HomeApp.Frames(1);
            Assert.True(Find("Global UI/TaskListWindow").activeSelf);
            Assert.Equal(new[] { "对局 1/3", "对局 0/1" }, Rows());
            Assert.Equal(new[] { "打三局", "赢一局" }, Find("Global UI/TaskListWindow").GetComponentsInChildren<TaskProgressView>().Select(v => v.name));
            // Opening the window marks both tasks seen.
            Assert.False(Find("Global UI/TaskListEntrance/unreadTipGO").activeSelf);

            // A task's new progress takes its row; a task the server expired leaves the list.
            Push(Task("p1", "打三局", 2));
            Push(Task("p2", "赢一局", 0, 1), expired: true);
            // The tip stays hidden: a new progress for a task already seen does not make it unread
            // again.
            Assert.Equal(new[] { "对局 2/3" }, Rows());
            Assert.False(Find("Global UI/TaskListEntrance/unreadTipGO").activeSelf);
        }

        [Fact]
        public void A_sync_replaces_the_tasks_and_the_closed_window_counts_the_new_ones()
        {
            Push(Task("p1", "打三局", 1));
            Click("Global UI/TaskListEntrance/listBtn/btn");
            HomeApp.Frames(1);
            Click("Global UI/TaskListWindow/closeBtn/btn");
            // The close gets twenty frames, more than the single frame used elsewhere, before the
            // window is checked inactive.
            HomeApp.Frames(20);
            Assert.False(Find("Global UI/TaskListWindow").activeSelf);

            // The sync drops p1 and puts p3 and p4 in its place; both count as unread because the
            // window is closed.
            App.Topics.Publish(new TaskProgressesSyncedTopic(new[] { Task("p3", "连胜", 0), Task("p4", "上分", 1) }));
            HomeApp.Frames(1);
            Assert.Equal("2", Text("Global UI/TaskListEntrance/unreadTipText"));
            Click("Global UI/TaskListEntrance/listBtn/btn");
            HomeApp.Frames(1);
            // Only the synced tasks' rows show, in the synced order.
            Assert.Equal(new[] { "对局 0/3", "对局 1/3" }, Rows());
        }
    }
}
