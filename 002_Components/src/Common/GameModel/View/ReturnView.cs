/*
 * Shows the return button when the model asks for it, and a click calls the latest model's
 * onReturn.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Common.GameModel.View
{
    /// <summary>The room's return button.</summary>
    public class ReturnView : Components.ModelingView<ReturnModel>
    {
        [SerializeField] private Button btn;

        private ReturnModel _model;

        /// <summary>
        /// The listener reads _model at click time, so a click before the first UpdateView does
        /// nothing.
        /// </summary>
        void Awake() => btn.onClick.AddListener(() => _model?.onReturn?.Invoke());

        public override Task UpdateView(ReturnModel model)
        {
            _model = model;
            gameObject.SetActive(model.show);
            return Task.CompletedTask;
        }
    }
}
