using System;

namespace Common.GameModel
{
    /// <summary>Work run in the queue of the room's models, delay seconds after the models before it are shown.</summary>
    public class QueueActionModel
    {
        public readonly float delay;
        public readonly Action action;

        public QueueActionModel(float delay, Action action)
        {
            this.delay = delay;
            this.action = action;
        }
    }
}
