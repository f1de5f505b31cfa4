using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Nornerio.Bamboo.PubSub;
using UnityEngine;

namespace Components
{
    /// <summary>
    /// Hands each model published on App.viewModelPubsub (directly, or queued by a controller's PushToView) to
    /// the active views of the model's type: the views of the loaded scenes and of registered prefabs, shown or
    /// hidden, that are not destroyed. A view that shows itself when a model comes must get it while hidden.
    /// </summary>
    public static class ModelingViewRouter
    {
        static readonly Dictionary<IModelingView, Route> routes = new Dictionary<IModelingView, Route>();

        /// <summary>Registers every view under root, inactive ones included.</summary>
        public static void Register(GameObject root)
        {
            foreach (var view in root.GetComponentsInChildren<IModelingView>(true)) Register(view);
        }

        public static void Register(IModelingView view)
        {
            foreach (var dead in routes.Values.Where(r => !r.IsAlive).ToList()) Unregister(dead.View);
            if (routes.TryGetValue(view, out var old))
            {
                if (old.Pubsub == App.viewModelPubsub) return;
                Unregister(view);
            }
            var route = new Route(view, App.viewModelPubsub);
            routes[view] = route;
            route.Pubsub.Subscribe(route);
        }

        public static void Unregister(IModelingView view)
        {
            if (!routes.TryGetValue(view, out var route)) return;
            routes.Remove(view);
            route.Pubsub.UnSubscribe(route);
        }

        sealed class Route : ISubscriber
        {
            public readonly IModelingView View;
            public readonly PubSub Pubsub;

            public Route(IModelingView view, PubSub pubsub)
            {
                View = view;
                Pubsub = pubsub;
            }

            public bool IsAlive => !(View is UnityEngine.Object o) || o != null;

            /// <summary>A view destroyed since it registered leaves the router instead of taking the model.</summary>
            public Task HandleTopic(object topic)
            {
                if (IsAlive) return View.TakeModel(topic);
                Unregister(View);
                return Task.CompletedTask;
            }

            public IEnumerable<Type> GetSupportTopics() => new[] { View.ModelType };
        }
    }
}
