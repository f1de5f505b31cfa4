/*
 * Gives an inspector debugging hook for task events: a sample TaskProgressEvent editable in the
 * inspector is passed to the global scene's task list controller, and the models it returns are
 * pushed through ServerEventHandlerComm, while a second method asks the controller to pull the
 * task list. GlobalScene looks the controller up on each access and is null when it is not a
 * GlobalSceneController.
 */
using Components.TaskList;
using Nornerio.CoreData.Events.Extends.Legacy;
using UnityEngine;
using TaskProgressEvent = Nornerio.CoreData.Events.Extends.Legacy.TaskProgressEvent;

namespace Components.ServerEvent {
    public class TaskEventDebugger : MonoBehaviour {
        public TaskProgressEvent test = new() {
            eventAppName = "dataId-appName",
            taskPropId = "dataId-propId",
            taskFinished = 0,
            taskTarget = 3,
            taskProgressName = "taskProgressName",
            taskAddition = new TaskAddition {
                title = "title",
            },
        };

        [Cheers.ClickMe]
        public async void PushTaskEvent()
        {
            Scripts.Handler.ServerEventHandlerComm.PushModels(await GlobalScene.taskListCtrler.HandleTaskEvent(test));
        }
        [Cheers.ClickMe]
        public void PullTasks()
        {
            GlobalScene.taskListCtrler.PullPropTaskList();
        }

        private Components.GlobalScene.GlobalSceneController GlobalScene {
            get => App.controllerHub.GetSceneController(SceneType.GlobalDefault) as Components.GlobalScene.GlobalSceneController;
        }
    }
}
