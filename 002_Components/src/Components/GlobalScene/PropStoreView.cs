/*
 * Shows the prop store from a model. The view is hidden when isShow is false. Otherwise it lists
 * each seed's id on its own line, and its close button hides the view.
 */
using System.Linq;
using System.Threading.Tasks;
using Components.UI;
using Nornerio.CoreData.Prop;
using UnityEngine;
using UnityEngine.UI;

namespace Components.GlobalScene
{
    /// <summary>The prop store: the seeds for sale, by id, and a close button.</summary>
    public class PropStoreView : ModelingView<PropStoreView.Model>
    {
        public class Model
        {
            public bool isShow;
            public PropStoreCtrler.Option option;
            public PropertySeed[] seeds;
        }

        [SerializeField] private Text seedsText;
        [SerializeField] private FlagView closeBtn;

        /// <summary>
        /// Holds the last model given, even one that hides the store.
        /// </summary>
        public Model Shown { get; private set; }

        public override Task UpdateView(Model model)
        {
            Shown = model;
            gameObject.SetActive(model.isShow);
            if (!model.isShow) return Task.CompletedTask;
            // Null seeds show an empty list.
            seedsText.text = string.Join("\n", (model.seeds ?? new PropertySeed[0]).Select(s => s.id));
            closeBtn.SetSingleListener(() => gameObject.SetActive(false));
            return Task.CompletedTask;
        }
    }
}
