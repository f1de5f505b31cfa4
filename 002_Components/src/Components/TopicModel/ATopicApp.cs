using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Components.DataCenter;
using Nornerio.Bamboo.PubSub;
using UniRx;

namespace Components.TopicModel
{
    /// <summary>
    /// An app that follows topics from the start (TopicAppRegistry subscribes it) and publishes view models.
    /// </summary>
    public abstract class ATopicApp
    {
        protected GlobalDataCenter Database => App.database;

        /// <summary>Subscribes what SubscribeTopic gives; disposing the result ends them all.</summary>
        public IDisposable Subscribe(PubSub topics) => new CompositeDisposable(SubscribeTopic(topics).ToArray());

        protected virtual IEnumerable<IDisposable> SubscribeTopic(PubSub topics)
        {
            yield break;
        }

        protected Task PublishViewModel(object viewModel) => App.viewModelPubsub.Publish(viewModel);
    }
}
