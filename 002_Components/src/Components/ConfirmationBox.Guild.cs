using System;
using System.Threading.Tasks;
using UnityEngine.UI;

namespace Components
{
    public partial class ConfirmationBox
    {
        public partial class Model
        {
            public string yesText;
            public string noText;
        }

        /// <summary>A question whose buttons are labelled yesText and noText.</summary>
        public static Task ShowMessage(string message, Action<bool, object> callback, ConfirmationBoxButtons buttons,
            string yesText, string noText) =>
            App.viewModelPubsub.Publish(new Model
                { message = message, callback = callback, buttons = buttons, yesText = yesText, noText = noText });

        /// <summary>A yes/no question with the buttons in the layout given; callback gets userData back.</summary>
        public static Task ShowMessage(string message, Action<bool, object> callback, object userData, ButtonLayoutType layout) =>
            ShowMessage(message, callback, ConfirmationBoxButtons.YesNo, userData, layout);

        /// <summary>Labels each button that has a text with the model's label for it, when the model gives one.</summary>
        private void ShowButtonTexts(Model model)
        {
            var yes = yesButton.GetComponentInChildren<Text>(true);
            var no = noButton.GetComponentInChildren<Text>(true);
            if (model.yesText != null && yes != null)
                yes.text = model.yesText;
            if (model.noText != null && no != null)
                no.text = model.noText;
        }
    }
}
