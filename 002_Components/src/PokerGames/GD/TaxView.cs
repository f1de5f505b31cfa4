/*
 * Shows the tax text from the model and hides the object in Update once the auto-hide time has
 * passed.
 */
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

namespace PokerGames.GD
{
    /// <summary>The game's tax note, hidden again after autoHide seconds (0 keeps it).</summary>
    public class TaxView : Components.ModelingView<TaxView.Model>
    {
        public class Model
        {
            public bool show;
            public string text;
            public float autoHide;
        }

        [SerializeField] private TMP_Text text;

        private float _hideAt;

        public override Task UpdateView(Model model)
        {
            gameObject.SetActive(model.show);
            text.text = model.text;
            // autoHide 2 at Time.time 5 gives 7; zero or a negative value gives 0, which Update
            // treats as never hiding.
            _hideAt = model.autoHide > 0 ? Time.time + model.autoHide : 0;
            return Task.CompletedTask;
        }

        void Update()
        {
            if (_hideAt > 0 && Time.time >= _hideAt) gameObject.SetActive(false);
        }
    }
}
