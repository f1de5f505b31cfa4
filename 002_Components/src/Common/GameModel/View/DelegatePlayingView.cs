using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Common.GameModel.View
{
    /// <summary>Shown while the player's seat is played for them (auto-play), with the button that cancels it.</summary>
    public class DelegatePlayingView : Components.ModelingView<DelegatePlayingModel>
    {
        [SerializeField] private Button cancelBtn;

        private DelegatePlayingModel _model;

        void Awake() => cancelBtn.onClick.AddListener(() => _model?.onCancel?.Invoke());

        public override Task UpdateView(DelegatePlayingModel model)
        {
            _model = model;
            gameObject.SetActive(model.isDelegating);
            return Task.CompletedTask;
        }
    }
}
