using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Components
{
    /// <summary>
    /// A view that shows models of type T: each one published for T reaches UpdateView, and the publish waits
    /// for the task it returns.
    /// </summary>
    public abstract class ModelingView<T> : MonoBehaviour, IModelingView
    {
        public virtual Task UpdateView(T model) => Task.CompletedTask;

        Type IModelingView.ModelType => typeof(T);

        Task IModelingView.TakeModel(object model) => UpdateView((T) model);
    }
}
