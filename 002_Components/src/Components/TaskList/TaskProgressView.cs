using UnityEngine;
using UnityEngine.UI;

namespace Components.TaskList {
    /// <summary>What a task's row shows: its title and how far it is.</summary>
    public class TaskProgressModel {
        public string Title;
        public string ProgressName;
        public long Finished;
        public long Target;
        /// <summary>The scroll view the row is in, which masks the row's 3D objects.</summary>
        public Components.UI.ScrollRectContainer scrollRectContainer;
        /// <summary>Where the row's details open.</summary>
        public Transform detailAnchor;

        public bool IsFinished => Finished >= Target;
    }

    /// <summary>A row of the task list window.</summary>
    public class TaskProgressView : MonoBehaviour {
        [SerializeField] Text titleText;
        [SerializeField] Text progressText;

        public TaskProgressModel Model { get; private set; }

        public void UpdateView(TaskProgressModel model) {
            Model = model;
            titleText.text = model.Title;
            progressText.text = $"{model.ProgressName} {model.Finished}/{model.Target}";
        }
    }
}
