/*
 * Shows the account-deletion form and passes the contact and reason text to the model's callback;
 * a model with close set hides the form and clears both fields instead. The delete button is
 * enabled only while the reason is at least minReasonLength characters long.
 */
using System;
using System.Threading.Tasks;
using Components.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Components.BindThirdSetting
{
    public class DeleteAccountView: ModelingView<DeleteAccountView.Model>
    {
        [Serializable]
        public class Model
        {
            public bool close;
            public Action<string, string> onClickDeleteAccount;
            public Action onClickServiceBtn;
        }
        
        [SerializeField] private FlagView deleteAccountBtn;
        [SerializeField] private FlagView closeBtn;
        [SerializeField] private FlagView serviceBtn;
        [SerializeField] private InputField contactText;
        [SerializeField] private InputField reasonText;
        [SerializeField] private int minReasonLength = 5;
        public override Task UpdateView(Model model)
        {
            if (model.close)
            {
                Hide();
                return Task.CompletedTask;
            }
            closeBtn.SetSingleListener(Hide);
            serviceBtn.SetSingleListener(() =>
            {
                model.onClickServiceBtn?.Invoke();
            });
            deleteAccountBtn.SetSingleListener(() =>
            {
                model.onClickDeleteAccount?.Invoke(contactText.text, reasonText.text);
            });
            // The check runs only on reason edits, so until the first edit the button keeps
            // whatever state the scene gives it.
            reasonText.onValueChanged.AddListener(CheckTexts);
            gameObject.SetActive(true);
            return Task.CompletedTask;
        }

        private void CheckTexts(string reason)
        {
            // With the default of 5, a 4-character reason disables the button and 5 characters
            // enable it; a null string compares as false.
            deleteAccountBtn.btn.interactable = reason?.Length >= minReasonLength;
        }

        private void Hide()
        {
            gameObject.SetActive(false);
            contactText.text = string.Empty;
            reasonText.text = string.Empty;
        }
    }
}
