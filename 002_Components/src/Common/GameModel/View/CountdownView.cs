/*
 * Shows a countdown text. UpdateView resets it from the model, and Unity's Update redraws it every
 * frame from the stored expiry time.
 */
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

namespace Common.GameModel.View
{
    /// <summary>The countdown of the turn: the seconds left at the seat on turn, or the turn's shared time.</summary>
    public class CountdownView : Components.ModelingView<CountdownModel>
    {
        [SerializeField] private TMP_Text text;

        private float _expireAt;
        private int _seat = -1;

        public override Task UpdateView(CountdownModel model)
        {
            _seat = -1;
            _expireAt = 0;
            var list = model.expireTimeList ?? new float[0];
            // The last seat with a positive expiry wins. For example, [0, 12.5, 30] counts down
            // seat 2 towards time 30.
            for (var i = 0; i < list.Length; i++)
                if (list[i] > 0)
                {
                    _seat = i;
                    _expireAt = list[i];
                }
            // With no active seat, a shared countdown starts from now. If clearWhenNotActiveSeat
            // is set, _expireAt stays 0 and the text stays empty.
            if (_seat < 0 && !model.clearWhenNotActiveSeat) _expireAt = Time.unscaledTime + model.remainTimeWhenNotActiveSeat;
            Show();
            return Task.CompletedTask;
        }

        void Update() => Show();

        private void Show()
        {
            var left = Mathf.Max(0, _expireAt - Time.unscaledTime);
            text.text = _expireAt <= 0 ? "" : (_seat >= 0 ? $"seat {_seat} " : "") + Mathf.CeilToInt(left);
        }
    }
}
