using System.Threading.Tasks;
using UnityEngine;

namespace Components
{
    /// <summary>
    /// A place in a scene for a prefab of views that a controller puts there when it needs it: a model naming the
    /// placer's id instantiates the prefab (once, its views registered as the scene's are) and shows or hides it.
    /// </summary>
    public class ModelingViewPlacer : ModelingView<ModelingViewPlacer.Model>
    {
        public class Model
        {
            public string id;
            public bool instantiate;
            public bool active;
        }

        [SerializeField] string id;
        [SerializeField] GameObject prefab;

        GameObject m_instance;

        public override Task UpdateView(Model model)
        {
            if (model.id != id)
                return Task.CompletedTask;
            if (m_instance == null && model.instantiate)
            {
                m_instance = Instantiate(prefab, transform, false);
                ModelingViewRouter.Register(m_instance);
            }
            if (m_instance != null)
                m_instance.SetActive(model.active);
            return Task.CompletedTask;
        }
    }
}
