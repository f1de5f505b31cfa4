using UnityEngine;
using UnityEngine.UI;

namespace Components.NetworkDiagnosis {
    /// <summary>
    /// One row of the diagnosis view: a task's name, its status and what it found.
    /// </summary>
    public class DiagnoseTaskView : MonoBehaviour {
        [SerializeField] private Text txtName;
        [SerializeField] private Text txtStatus;
        [SerializeField] private Text txtContent;

        public void Show(NetworkDiagnoseView.Model.Task task) {
            gameObject.SetActive(true);
            txtName.text = task.id;
            txtStatus.text = task.status.ToString();
            txtContent.text = task.content;
        }
    }
}
