using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Components
{
    /// <summary>
    /// The message box of the GlobalDefault scene: ShowMessage shows a text until the player closes it with the
    /// OK button. A later message replaces the one shown.
    /// </summary>
    public partial class MessageBox : ModelingView<MessageBox.Model>
    {
        public partial class Model
        {
            public string message;
        }

        [SerializeField] private Text messageText;
        [SerializeField] private Button okButton;

        public static Task ShowMessage(string message) => App.viewModelPubsub.Publish(new Model { message = message });

        public override Task UpdateView(Model model)
        {
            messageText.text = model.message;
            okButton.onClick.RemoveAllListeners();
            okButton.onClick.AddListener(() => gameObject.SetActive(false));
            BindOk(model);
            gameObject.SetActive(true);
            return Task.CompletedTask;
        }
    }
}
