using System;
using System.Collections.Generic;

namespace Components
{
    /// <summary>
    /// The controller of each loaded scene (App.controllerHub): built when the scene's views are up, disposed
    /// when the scene unloads.
    /// </summary>
    public class ControllerHub
    {
        private readonly Dictionary<SceneType, Func<IModelingViewController>> _builders = new Dictionary<SceneType, Func<IModelingViewController>>();
        private readonly Dictionary<SceneType, IModelingViewController> _controllers = new Dictionary<SceneType, IModelingViewController>();

        /// <summary>Names the controller a scene gets; a scene without one has none.</summary>
        public void SetBuilder(SceneType scene, Func<IModelingViewController> build) => _builders[scene] = build;

        /// <summary>The controller of the scene while it is loaded, else null.</summary>
        public IModelingViewController GetSceneController(SceneType scene) =>
            _controllers.TryGetValue(scene, out var controller) ? controller : null;

        internal void OnSceneLoaded(SceneType scene)
        {
            OnSceneUnloaded(scene);
            if (_builders.TryGetValue(scene, out var build)) _controllers[scene] = build();
        }

        internal void OnSceneUnloaded(SceneType scene)
        {
            if (!_controllers.TryGetValue(scene, out var controller)) return;
            _controllers.Remove(scene);
            controller.Dispose();
        }
    }
}
