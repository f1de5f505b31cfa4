using System;
using System.Threading.Tasks;
using Nornerio.Bamboo.PubSub;
using UniRx;

namespace Components
{
    /// <summary>
    /// A scene controller whose models reach the views one at a time: each PushToView is published after the
    /// views finished with the one before.
    /// </summary>
    public class QueuedModelingViewController : IModelingViewController
    {
        private readonly IPubQueue _queue;
        private readonly CompositeDisposable _tracked = new CompositeDisposable();

        public QueuedModelingViewController(IPub pub)
        {
            _queue = pub.AddPubQueue();
        }

        /// <summary>The task ends when the views finished with the model.</summary>
        public Task PushToView(object viewModel) => _queue.AddToTail(viewModel);

        /// <summary>Disposes the subscription with the controller.</summary>
        public void Track(IDisposable disposable) => _tracked.Add(disposable);

        /// <summary>Models still queued are dropped.</summary>
        public virtual void Dispose()
        {
            _queue.Dispose();
            _tracked.Dispose();
        }
    }
}
