using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Components
{
    /// <summary>
    /// The buttons a confirmation box offers.
    /// </summary>
    public enum ConfirmationBoxButtons
    {
        Yes,
        YesNo,
    }

    /// <summary>
    /// Which side the OK (yes) button takes.
    /// </summary>
    public enum ButtonLayoutType
    {
        OKButtonOnRight,
        OKButtonOnLeft,
    }

    /// <summary>
    /// The confirmation box of the GlobalDefault scene: a question the player answers with yes or no. The
    /// callback gets the answer and the user data it was shown with; a later question replaces the one shown,
    /// whose callback is not called.
    /// </summary>
    public partial class ConfirmationBox : ModelingView<ConfirmationBox.Model>
    {
        public partial class Model
        {
            public string message;
            public Action<bool, object> callback;
            public ConfirmationBoxButtons buttons;
            public object userData;
            public ButtonLayoutType layout;
        }

        [SerializeField] private Text messageText;
        [SerializeField] private Button yesButton;
        [SerializeField] private Button noButton;

        public static Task ShowMessage(string message, Action<bool, object> callback = null,
            ConfirmationBoxButtons buttons = ConfirmationBoxButtons.YesNo, object userData = null,
            ButtonLayoutType layout = ButtonLayoutType.OKButtonOnRight) =>
            App.viewModelPubsub.Publish(new Model
                { message = message, callback = callback, buttons = buttons, userData = userData, layout = layout });

        public override Task UpdateView(Model model)
        {
            messageText.text = model.message;
            Bind(yesButton, true, model);
            Bind(noButton, false, model);
            ShowButtonTexts(model);
            noButton.gameObject.SetActive(model.buttons == ConfirmationBoxButtons.YesNo);
            if (model.buttons == ConfirmationBoxButtons.YesNo)
            {
                var left = model.layout == ButtonLayoutType.OKButtonOnLeft ? yesButton : noButton;
                left.transform.SetSiblingIndex(0);
            }
            gameObject.SetActive(true);
            return Task.CompletedTask;
        }

        private void Bind(Button button, bool answer, Model model)
        {
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(() =>
            {
                gameObject.SetActive(false);
                model.callback?.Invoke(answer, model.userData);
            });
        }
    }
}
