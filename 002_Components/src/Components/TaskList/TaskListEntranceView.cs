/*
 * Drives an entry button for the task list from a model: at most one serialized button is shown,
 * chosen by the status index, each button's click calls the model's OnClick, and an unread badge
 * shows the count.
 */
using System;
using System.Threading.Tasks;
using Components.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Components.TaskList {
    /// <summary>
    /// 任务列表的展示按钮,承载按钮逻辑
    /// <para>根据需要展示不同按钮.</para>
    ///</summary>
    public class TaskListEntranceView : ModelingView<TaskListEntranceView.Model> {
        [Serializable]
        public class Model {
            /// <summary>是否显示</summary>
            public bool IsShow;
            /// <summary>点击事件</summary>
            public Action OnClick;
            /// <summary>未读数量</summary>
            public int UnreadCount;
            /// <summary>显示的按钮状态</summary>
            public Status status = Status.List;
        }

        /// <summary>
        /// 任务列表活动的状态
        /// </summary>
        public enum Status {
            /// <summary>
            /// Values are used as indices into showBtns, so the inspector order of the array must
            /// follow this enum.
            /// </summary>
            Store = 0,
            /// <summary>任务列表生效</summary>
            List = 1,
            Gift = 2,
        }

        [SerializeField]
        GameObject unreadTipGO;

        [SerializeField]
        Text unreadTipText;
        
        /// <summary>状态=》显示的按钮0</summary>
        [SerializeField]
        FlagView[] showBtns;

        public override Task UpdateView(Model model) {
            // -1: 不做渐隐动画
            var isShowView = false;
            for (var i = 0; i < showBtns.Length; ++i) {
                // Example: IsShow true with status Gift shows only showBtns[2]; when IsShow is
                // false or no button has the status index, none is shown.
                var isShow = model.IsShow && i == (int)model.status;
                isShowView |= isShow;
                showBtns[i].Show(isShow, ignoreDelta: -1).SetSingleListener(() => { model.OnClick?.Invoke(); });
            }

            // The badge needs a visible button and a positive count; its text is updated even
            // while the badge is hidden.
            unreadTipGO.SetActive(isShowView && model.UnreadCount > 0);
            unreadTipText.text = model.UnreadCount.ToString();
            return Task.CompletedTask;
        }
    }
}
