using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Components
{
    /// <summary>
    /// The busy notice of a request the player may give up: after a while it offers a cancel button, which hides it
    /// and calls the cancel callback.
    /// </summary>
    public class CancellableWaiting : ModelingView<CancellableWaiting.Model>
    {
        public class Model
        {
            public bool show;
            public string message;
            public float cancelDelay;
        }

        [SerializeField] private Text messageText;
        [SerializeField] private GameObject cancelButton;

        private static Action cancelCallback;
        private float cancelIn;

        /// <summary>Shows the notice with the message; the cancel button comes after cancelDelay seconds.</summary>
        public static void CreateInstance(string message, float cancelDelay)
        {
            cancelCallback = null;
            App.viewModelPubsub.Publish(new Model { show = true, message = message, cancelDelay = cancelDelay });
        }

        /// <summary>Hides the notice; nothing happens when none is shown.</summary>
        public static void ClearInstance() => App.viewModelPubsub.Publish(new Model { show = false });

        /// <summary>What the cancel button of the notice shown calls.</summary>
        public static void SetCancelCallback(Action callback) => cancelCallback = callback;

        public override Task UpdateView(Model model)
        {
            if (model.show)
            {
                messageText.text = model.message;
                cancelIn = model.cancelDelay;
                cancelButton.SetActive(false);
            }
            gameObject.SetActive(model.show);
            return Task.CompletedTask;
        }

        private void Update()
        {
            if (cancelButton.activeSelf) return;
            cancelIn -= Time.unscaledDeltaTime;
            if (cancelIn <= 0) cancelButton.SetActive(true);
        }

        public void OnClickCancel()
        {
            var callback = cancelCallback;
            cancelCallback = null;
            gameObject.SetActive(false);
            callback?.Invoke();
        }
    }
}
