using System;
using System.Threading.Tasks;
using Components.UI;
using UnityEngine;

namespace Components.GameEntrance {
/// <summary>
/// The start / queue button: Start queues for the room's field again, Queue shows the queue running and
/// cancels it when clicked, QueueSuccess shows the game the queue found; Hide hides it.
/// </summary>
public class StartOrQueueView : ModelingView<StartOrQueueView.Model> {
    public enum Mode {
        Hide,
        Queue,
        QueueSuccess,
        Start,
    }

    public class Model {
        public Mode mode;
        /// <summary>The player queues for several fields at once.</summary>
        public bool isGlobalQueue;
        /// <summary>The players the queue counts (waiting, or in the game found).</summary>
        public int scanPlayerCount;
        public string text;
        public Action onClick;
        public bool isInHome;
        public bool isFriendGame;
    }

    [SerializeField] private FlagView button;

    public Model Shown { get; private set; }

    public override Task UpdateView(Model model) {
        Shown = model;
        gameObject.SetActive(model.mode != Mode.Hide);
        if (model.mode == Mode.Hide) return Task.CompletedTask;
        var label = model.mode switch {
            Mode.Start => "开始",
            Mode.Queue => "排队中",
            _ => model.text ?? "匹配成功",
        };
        if (model.isGlobalQueue && model.scanPlayerCount > 0) label += " " + model.scanPlayerCount;
        button.Show(label).SetSingleListener(() => model.onClick?.Invoke());
        return Task.CompletedTask;
    }
}
}
