using System;
using System.Reactive.Concurrency;
using System.Threading.Tasks;
using UnityEngine;

namespace Components
{
    /// <summary>
    /// A view that shows models of type T and tells how long showing one takes: UpdateModel sets timeTaken in
    /// seconds, and the publish of the model ends once that much frame time has passed.
    /// </summary>
    public abstract class ModelingViewInTime<T> : MonoBehaviour, IModelingView
    {
        protected abstract void UpdateModel(T model, ref float timeTaken);

        /// <summary>Shows the model at once, without waiting for the time it takes.</summary>
        public void UpdateModel(T model)
        {
            var timeTaken = 0f;
            UpdateModel(model, ref timeTaken);
        }

        Type IModelingView.ModelType => typeof(T);

        Task IModelingView.TakeModel(object model)
        {
            var timeTaken = 0f;
            UpdateModel((T) model, ref timeTaken);
            if (timeTaken <= 0) return Task.CompletedTask;
            var done = new TaskCompletionSource<bool>();
            UniRx.Scheduler.MainThread.Schedule(TimeSpan.FromSeconds(timeTaken), () => done.TrySetResult(true));
            return done.Task;
        }
    }
}
