using System;
using System.Threading.Tasks;
using UnityEngine.UI;

namespace Components
{
    public partial class MessageBox
    {
        public partial class Model
        {
            public Action onOk;
            public string okText;
        }

        /// <summary>A notice whose OK button, labelled okText when given, runs onOk when clicked.</summary>
        public static Task ShowMessage(string message, Action onOk, string okText) =>
            App.viewModelPubsub.Publish(new Model { message = message, onOk = onOk, okText = okText });

        /// <summary>Tells that a request failed for the network (the error is the caller's to log).</summary>
        public static Task BadNetworkTips(Exception error) => ShowMessage("网络异常，请稍候再试");

        private void BindOk(Model model)
        {
            if (model.onOk != null)
                okButton.onClick.AddListener(() => model.onOk());
            var label = okButton.GetComponentInChildren<Text>(true);
            if (model.okText != null && label != null)
                label.text = model.okText;
        }
    }
}
