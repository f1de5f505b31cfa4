using System;
using System.Threading.Tasks;

namespace Components
{
    /// <summary>
    /// A view that shows models of one type; ModelingViewRouter hands it the models published for that type.
    /// </summary>
    public interface IModelingView
    {
        Type ModelType { get; }

        /// <summary>Shows the model; the task ends when the view is done with it.</summary>
        Task TakeModel(object model);
    }
}
