using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Components.AddressBookManager
{
    /// <summary>The user's shipping addresses, to edit (or pick one, which the callback gets).</summary>
    public class ShippingAddressBookView : ModelingView<ShippingAddressBookView.Model>
    {
        public class Model
        {
            public string userName;
            public Action<string> getShippingAddressCallBack;
            /// <summary>The book only edits the addresses; none is picked.</summary>
            public bool isOnlyEditMode;
        }

        [SerializeField] private Text userText;

        public override Task UpdateView(Model model)
        {
            userText.text = model.userName;
            gameObject.SetActive(true);
            return Task.CompletedTask;
        }
    }
}
