/*
 * Unity view that draws a network diagnosis panel from a model: its visibility, three action
 * buttons and one row per diagnosis task. Rows are child objects under contentRoot that are reused
 * and never destroyed, so the child count never shrinks across updates.
 */
using System;
using System.Collections.Generic;
using Components.UI;
using NetUtilities;
using UnityEngine;

namespace Components.NetworkDiagnosis {
    public class NetworkDiagnoseView : ModelingView<NetworkDiagnoseView.Model> {
        public class Model {
            public bool Show;
            public List<Task> Tasks;
            public Action OnClickReport;
            public Action OnClickClose;
            public Action OnClickReRun;

            public class Task {
                public enum Status {
                    Running,
                    Succeed,
                    Failed,
                    Finished
                }

                public string id;
                public Status status;
                public string content;
            }
        }

        [SerializeField] private FlagView btnReport;
        [SerializeField] private FlagView btnCancel;
        [SerializeField] private FlagView btnReRun;
        [SerializeField] private Transform contentRoot;
        [SerializeField] private DiagnoseTaskView taskPrefab;

        public override System.Threading.Tasks.Task UpdateView(Model model)
        {
            gameObject.SetActive(model.Show);
            // When the panel is hidden, buttons and rows are left untouched; when it is shown,
            // Tasks must be non-null.
            if (model.Show) {
                SetBtnInteraction(btnCancel, model.OnClickClose);
                SetBtnInteraction(btnReport, model.OnClickReport);
                SetBtnInteraction(btnReRun, model.OnClickReRun);
                SyncTaskViews(model.Tasks, contentRoot, taskPrefab);
            }

            return System.Threading.Tasks.Task.CompletedTask;
        }

        private void SyncTaskViews(List<Model.Task> tasks, Transform parent, DiagnoseTaskView prefab)
        {
            // Existing children are updated in place, missing ones are instantiated and extras are
            // deactivated. With 3 children and 5 tasks, 3 are updated and 2 added; with 5 children
            // and 2 tasks, 2 are updated and 3 hidden. Every child must carry a DiagnoseTaskView.
            var belowCount = parent.childCount;
            var count = tasks.Count;
            var minCount = Mathf.Min(belowCount, count);

            for (var idx = 0; idx < minCount; idx++) {
                parent.GetChild(idx).GetComponent<DiagnoseTaskView>().Show(tasks[idx]);
            }

            for (var idx = minCount; idx < count; idx++) {
                Instantiate(prefab, parent).Show(tasks[idx]);
            }

            for (var idx = minCount; idx < belowCount; idx++) {
                parent.GetChild(idx).gameObject.SetActive(false);
            }
        }

        private void SetBtnInteraction(FlagView btn, Action onClick)
        {
            // A null action hides the button; otherwise the button is shown and onClick is
            // attached through SetSingleListener.
            if (onClick == null) {
                btn.Show(false);
                return;
            }

            btn.Show().SetSingleListener(onClick.ToUnityAction());
        }
    }
}
