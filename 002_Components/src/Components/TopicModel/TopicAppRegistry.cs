/*
 * Creates a fixed set of topic apps and subscribes each one to a PubSub. It keeps every returned
 * subscription in one CompositeDisposable, so a single Dispose ends them all.
 */
using System;
using System.Collections.Generic;
using Nornerio.Bamboo.PubSub;
using UniRx;

namespace Components.TopicModel
{
    /// <summary>
    /// The topic apps the app runs, each subscribed to App.Topics when the app starts.
    /// </summary>
    public class TopicAppRegistry : IDisposable
    {
        private readonly CompositeDisposable _subscriptions = new CompositeDisposable();

        /// <summary>
        /// Because this is an iterator, each Subscribe call builds fresh app instances; subscribing
        /// twice runs two sets side by side.
        /// </summary>
        private IEnumerable<ATopicApp> Apps()
        {
            yield return new Components.TopicApp.BetLevelApp.BetLevelMonitor();
            yield return new Components.TopicApp.GameApp.OutCardCounterApp();
            yield return new Components.TopicApp.ActionApp.ActionClickApp();
        }

        public void Subscribe(PubSub topics)
        {
            foreach (var app in Apps()) _subscriptions.Add(app.Subscribe(topics));
        }

        public void Dispose() => _subscriptions.Dispose();
    }
}
