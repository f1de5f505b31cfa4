using System;
using System.Collections.Generic;
using Common;

namespace GameBase
{
    /// <summary>
    /// Base of a part's model controller in the legacy games: its public (message, long ticks) methods take the comm's
    /// responses and the game's model events (GameModelEvents), and it pushes the models it makes to the views and
    /// its requests to the comm.
    /// </summary>
    public abstract class GameModelControllerBase
    {
        /// <summary>Where requests go when the controller has no comm of its own (SetDataSender).</summary>
        public Action<object> PushToComm;
        public Action<object> PushToView;
        public Action<object> PushToCtrler;

        EventQueue.EventQueue m_modelQueue;

        /// <summary>
        /// The queue the controller reads and writes: its handlers take the messages pushed into it (the comm's
        /// responses), and the models it makes go into it for the queue's other readers to pass to the views.
        /// </summary>
        public EventQueue.EventQueue ModelQueue
        {
            get { return m_modelQueue; }
            set
            {
                m_modelQueue?.Unregister(this);
                m_modelQueue = value;
                m_modelQueue?.Register(this);
            }
        }

        /// <summary>The room the controller's game is played in.</summary>
        public RoomCommDataBase RoomData;

        CommBase m_dataSender;

        /// <summary>Gives register the response types the controller handles; the base handles none.</summary>
        public virtual void RegisterCommMsg(Action<Type> register)
        {
        }

        /// <summary>The comm that SendCommData sends through.</summary>
        public void SetDataSender(CommBase sender)
        {
            m_dataSender = sender;
        }

        /// <summary>Called each frame with the milliseconds since the last.</summary>
        public virtual void update(long msElapsed)
        {
        }

        /// <summary>Sends a message (the header first) through the comm, or hands it to PushToComm without one.</summary>
        protected void SendCommData(List<string> data)
        {
            if (m_dataSender != null)
                m_dataSender.sendData(data);
            else
                PushToComm?.Invoke(data);
        }

        /// <summary>
        /// Pushes a model to the views: into ModelQueue when the controller has one, else through PushToView; a
        /// controller with neither drops it. An urgent model goes through PushToView when that is set, so that it
        /// reaches the views at once instead of with the queue's next update.
        /// </summary>
        protected void SafePush(object model, bool urgent = false)
        {
            if (urgent && PushToView != null)
                PushToView(model);
            else if (m_modelQueue != null)
                m_modelQueue.PushMsg(model);
            else
                PushToView?.Invoke(model);
        }

        public virtual void EnterHall(GameModelEvents.EnterHall cmd, long receiveTimeTicks)
        {
        }

        public virtual void ExitHall(GameModelEvents.ExitHall cmd, long receiveTimeTicks)
        {
        }

        public virtual void EnterRoom(GameModelEvents.EnterRoom cmd, long receiveTimeTicks)
        {
        }

        public virtual void StartGame(TGameStartViewCmd cmd, long receiveTimeTicks)
        {
        }

        public virtual void EnterBalance(GameModelEvents.EnterBalance cmd, long receiveTimeTicks)
        {
        }
    }
}
