using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Components
{
    /// <summary>
    /// The waiting sign of the GlobalDefault scene: CreateInstance shows it with a text over the screen until
    /// ClearInstance.
    /// </summary>
    public class Waiting : ModelingView<Waiting.Model>
    {
        public class Model
        {
            public bool isShow;
            public string text;
        }

        [SerializeField] private Text waitingText;

        public static void CreateInstance(string text) => App.viewModelPubsub.Publish(new Model { isShow = true, text = text });

        public static void ClearInstance() => App.viewModelPubsub.Publish(new Model());

        public override Task UpdateView(Model model)
        {
            waitingText.text = model.text;
            gameObject.SetActive(model.isShow);
            return Task.CompletedTask;
        }
    }
}
