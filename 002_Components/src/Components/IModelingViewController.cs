using System;

namespace Components
{
    /// <summary>
    /// The controller of a scene, which ControllerHub builds when the scene loads and disposes when it unloads.
    /// </summary>
    public interface IModelingViewController : IDisposable
    {
    }
}
