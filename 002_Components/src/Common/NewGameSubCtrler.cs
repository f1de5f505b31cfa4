using System;
using clojure.lang;
using Components;

namespace Common
{
    /// <summary>
    /// A part of the room's controller that follows the client system's table events: each bound event comes
    /// with the context of its moment. Push queues a model behind the room's earlier ones; Dispatch publishes it
    /// at once, past the queue.
    /// </summary>
    public abstract class NewGameSubCtrler
    {
        private readonly QueuedModelingViewController _parent;

        protected NewGameSubCtrler(QueuedModelingViewController parent)
        {
            _parent = parent;
        }

        /// <summary>Listens to the event for as long as the room's controller lives.</summary>
        protected void BindEvent(Keyword eventId, Action<object, object> handler) =>
            _parent.Track(App.CljSystem.ListenEvent(eventId, handler));

        protected void Push(object viewModel)
        {
            try
            {
                _parent.PushToView(viewModel).ContinueWith(t => DebugWrapper.LogException(t.Exception), System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
            }
            catch (ObjectDisposedException)
            {
            }
        }

        protected void Dispatch(object viewModel) =>
            App.viewModelPubsub.Publish(viewModel).ContinueWith(t => DebugWrapper.LogException(t.Exception), System.Threading.Tasks.TaskContinuationOptions.OnlyOnFaulted);
    }
}
