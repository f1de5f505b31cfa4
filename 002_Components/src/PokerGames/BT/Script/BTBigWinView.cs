/*
 * Shows or hides the big-win panel from the balance model and, once it is shown, calls the model's
 * onFinish a single time, either when showTime runs out in Update or when the continue button is
 * clicked.
 */
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PokerGames.BT.Script
{
    /// <summary>The big win of a Big Two hand: shown for showTime seconds, or until continue is clicked; then it is over.</summary>
    public class BTBigWinView : Components.ModelingView<BTBalanceModel1>
    {
        [SerializeField] private TMP_Text text;
        [SerializeField] private Button continueBtn;
        [SerializeField] private float showTime = 3f;

        private BTBalanceModel1 _shown;
        private float _overAt;

        void Awake() => continueBtn.onClick.AddListener(Finish);

        public override Task UpdateView(BTBalanceModel1 model)
        {
            gameObject.SetActive(model.show);
            _shown = model.show ? model : null;
            if (model.show)
            {
                text.text = "大赢家 " + model.winerBalance?.seat;
                // For example, shown at Time.time 10 with showTime 3, it finishes at 13.
                _overAt = Time.time + showTime;
            }
            return Task.CompletedTask;
        }

        void Update()
        {
            if (_shown != null && Time.time >= _overAt) Finish();
        }

        private void Finish()
        {
            // _shown is cleared before onFinish runs, so a click after the timeout, or a timeout
            // after a click, finds null and does nothing, and a model shown again from inside
            // onFinish is not wiped.
            var shown = _shown;
            _shown = null;
            shown?.onFinish?.Invoke();
        }
    }
}
