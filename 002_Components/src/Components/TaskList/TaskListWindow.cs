/*
 * Shows a scrolling list of task progress views from a model, or plays the out animation when the
 * model says hide. Showing calls OnShow, binds the close button, picks a window height from the
 * item count, decides the more-task button asynchronously, and fills the list through listView,
 * which gets new views from CreateProgressTaskView. The scroll container's 3D masks are refreshed
 * before and after the in animation, and again whenever the window is enabled.
 */
using System;
using System.Collections.Generic;
using Components.GlobalScene;
using Components.UI;
using Components.UIAnimation;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Components.TaskList {
    /// <summary>
    /// 任务列表窗口
    /// </summary>
    public class TaskListWindow : ModelingViewInTime<TaskListWindow.Model> {
     
        [SerializeField] FlagView _closeBtn;
        [SerializeField] TaskProgressView _TaskrogressViewPrefab;
        [SerializeField] ScrollRect _scrollRect;
        [SerializeField] ScrollRectContainer _scrollRectContainer;
        [SerializeField] float[] _windowHeights;
        [SerializeField] Transform detailPanelAnchor;
        [SerializeField] UIAnimationInOutPlaylist uiAnim;

        [SerializeField]
        FlagView _moreTaskBtn;

        readonly ListView<TaskProgressView> listView = new ListView<TaskProgressView>();

        [Serializable]
        public class Model {
            public bool isShow;
            
            /// <summary> 判断是否展示“更多任务”</summary>
            public Func<System.Threading.Tasks.Task<bool>> IsShowMoreTask;
            
            public List<TaskProgressModel> taskModels;
            public Action OnShow;
            public Action OnClose;
            public Action OnClickMoreTask;
        }

        /// <summary>
        /// The template stays inactive so it never appears as a list item; only its clones are
        /// activated.
        /// </summary>
        void Awake() => _TaskrogressViewPrefab.gameObject.SetActive(false);

        protected override void UpdateModel(Model model, ref float timeTaken) {
            if (!model.isShow) {
                uiAnim.PlayOut();
                return;
            }

            // OnShow and OnClose are called without null checks, so a shown model must set both,
            // while OnClickMoreTask may be null.
            model.OnShow();
            _closeBtn.SetSingleListener(() => model.OnClose());
            // If the task list is empty, the first height is used.
            SetWindowHeight(model.taskModels.Count);
            SetMoreTaskBtn(model);

            listView.Update((view, i) => {
                TaskProgressModel taskModel = model.taskModels[i];
                view.name = taskModel.Title;
                // Each task model gets the window's scroll container and detail anchor before its
                // view is updated.
                taskModel.scrollRectContainer = _scrollRectContainer;
                taskModel.detailAnchor = detailPanelAnchor;
                view.UpdateView(taskModel);
            }, model.taskModels.Count, CreateProgressTaskView);

            _scrollRectContainer.Update3DMasks();
            // Masks are refreshed once now and again when the in tween completes, so they also
            // match where the window ends up after animating.
            uiAnim.PlayIn().tween.OnComplete(() => { _scrollRectContainer.Update3DMasks(); });
        }

        async void SetMoreTaskBtn(Model model) {
            // Hidden first, so the button stays hidden while IsShowMoreTask, which must be set, is
            // awaited.
            _moreTaskBtn.Show(false, ignoreDelta: -1);
            var show = await model.IsShowMoreTask();
            _moreTaskBtn.Show(show, ignoreDelta: -1)
                .SetSingleListener(() => { model.OnClickMoreTask?.Invoke(); });
        }
        
        private void OnEnable() {
            _scrollRectContainer.Update3DMasks();
        }

        void SetWindowHeight(int itemCount) {
            // Clamped to between 1 and the number of heights: with three heights, 0 items uses the
            // first, 2 items the second and 10 items the third; _windowHeights must not be empty.
            var len = Math.Max(1, Math.Min(itemCount, _windowHeights.Length));
            var rect = transform as RectTransform;
            rect.sizeDelta = new Vector2(rect.sizeDelta.x, _windowHeights[len - 1]);
        }

        void Close() {
            gameObject.SetActive(false);
        }

        TaskProgressView CreateProgressTaskView() {
            // Clones go under the template's parent and keep their local layout.
            var view = Instantiate(_TaskrogressViewPrefab, _TaskrogressViewPrefab.transform.parent, worldPositionStays: false);
            view.gameObject.SetActive(true);
            return view;
        }
    }
}
