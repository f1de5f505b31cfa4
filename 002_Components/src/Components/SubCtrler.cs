using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nornerio.Bamboo.PubSub;
using UniRx;

namespace Components
{
    /// <summary>
    /// A part of a scene's controller: it follows topics (SubscribeTopic) and pushes models to the views.
    /// </summary>
    public abstract class SubCtrler
    {
        /// <summary>Subscribes what SubscribeTopic gives; disposing the result ends them all.</summary>
        public IDisposable Subscribe(PubSub topics) => new CompositeDisposable(SubscribeTopic(topics).ToArray());

        protected virtual IEnumerable<IDisposable> SubscribeTopic(PubSub topics)
        {
            yield break;
        }

        /// <summary>The task ends when the views finished with the model.</summary>
        protected Task PushToView(object viewModel) => App.viewModelPubsub.Publish(viewModel);

        /// <summary>Pushes without waiting; a view's failure is logged.</summary>
        protected void PushToViewNoBlocking(object viewModel) =>
            PushToView(viewModel).ContinueWith(t => DebugWrapper.LogException(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
    }
}
