using UnityEngine;

namespace Components
{
    /// <summary>
    /// Put on the root of a prefab of views: Register hands the views of an instance of it, shown or hidden, to
    /// ModelingViewRouter, as a scene's views are when the scene loads.
    /// </summary>
    public class ModelingViewRegHelper : MonoBehaviour
    {
        public void Register() => ModelingViewRouter.Register(gameObject);
    }
}
