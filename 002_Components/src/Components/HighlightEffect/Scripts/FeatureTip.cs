using System.Threading.Tasks;
using UnityEngine;

namespace Components.HighlightEffect.Scripts
{
    /// <summary>A tip that points at a feature; the models for its id show or hide it.</summary>
    public class FeatureTip : ModelingView<FeatureTip.Model>
    {
        public class Model
        {
            public string ID;
            public bool IsShow;
        }

        [SerializeField] private string id;

        public override Task UpdateView(Model model)
        {
            if (model.ID == id) gameObject.SetActive(model.IsShow);
            return Task.CompletedTask;
        }
    }
}
