using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Components
{
    /// <summary>The busy notice shown while a request is on its way, with what the app is doing.</summary>
    public class Waiting : ModelingView<Waiting.Model>
    {
        public class Model
        {
            public bool show;
            public string message;
        }

        [SerializeField] private Text messageText;

        /// <summary>Shows the notice with the message, in place of one shown.</summary>
        public static void CreateInstance(string message) => App.viewModelPubsub.Publish(new Model { show = true, message = message });

        /// <summary>Hides the notice; nothing happens when none is shown.</summary>
        public static void ClearInstance() => App.viewModelPubsub.Publish(new Model { show = false });

        public override Task UpdateView(Model model)
        {
            if (model.show)
                messageText.text = model.message;
            gameObject.SetActive(model.show);
            return Task.CompletedTask;
        }
    }
}
