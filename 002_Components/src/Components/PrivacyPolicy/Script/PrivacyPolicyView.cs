using System;
using System.Threading.Tasks;
using Components.Extend;
using Components.UI;
using UnityEngine;

namespace Components.PrivacyPolicy.Script
{
    /// <summary>The privacy policy with its buttons: agree, contact the customer service (when offered), close.</summary>
    public class PrivacyPolicyView : ModelingView<PrivacyPolicyView.Model>
    {
        public class Model
        {
            public bool IsShow;
            public string AgreeText;
            public string ContactText;
            public Action OnAgree;
            public Action OnContact;
            public Action OnClose;
        }

        [SerializeField] private FlagView agreeBtn;
        [SerializeField] private FlagView contactBtn;
        [SerializeField] private FlagView closeBtn;

        public override Task UpdateView(Model model)
        {
            gameObject.SetActive(model.IsShow);
            if (!model.IsShow) return Task.CompletedTask;
            agreeBtn.Show(model.AgreeText).SetSingleListener(() => model.OnAgree?.Invoke());
            contactBtn.Show(model.ContactText != null, -1).SetSingleListener(() => model.OnContact?.Invoke());
            if (model.ContactText != null) contactBtn.Show(model.ContactText);
            closeBtn.SetSingleListener(() => model.OnClose?.Invoke());
            return Task.CompletedTask;
        }
    }

    /// <summary>Shows the privacy policy in the game.</summary>
    public static class PrivacyPolicyCtrl
    {
        /// <summary>
        /// Shows the policy; its agree, contact and close buttons run the actions given (the contact button only
        /// with a contactText).
        /// </summary>
        public static Task HandlePrivacyInGame(Func<Task> onAgree, Func<Task> onContact, Func<Task> onClose, string agreeText, string contactText) =>
            App.viewModelPubsub.Publish(new PrivacyPolicyView.Model
            {
                IsShow = true,
                AgreeText = agreeText,
                ContactText = contactText,
                OnAgree = () => onAgree().Ignore(nameof(PrivacyPolicyCtrl)),
                OnContact = () => onContact().Ignore(nameof(PrivacyPolicyCtrl)),
                OnClose = () => onClose().Ignore(nameof(PrivacyPolicyCtrl)),
            });
    }
}
