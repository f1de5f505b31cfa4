/*
 * Shows each seat's bubble text when UpdateView sets it, and Update clears it once its hide time
 * has passed.
 */
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

namespace Common.GameModel.View
{
    /// <summary>The bubbles over the seats, one text per view seat, each shown for showTime seconds.</summary>
    public class GameBubbleView : Components.ModelingView<GameBubbleModel>
    {
        [SerializeField] private TMP_Text[] seatTexts = new TMP_Text[0];
        [SerializeField] private float showTime = 1.5f;

        /// <summary>
        /// Hide times by seat, where 0 means nothing is pending. Update only walks the seats
        /// present in both this array and seatTexts.
        /// </summary>
        private readonly float[] _hideAt = new float[8];

        public override Task UpdateView(GameBubbleModel model)
        {
            if (model.viewSeat >= 0 && model.viewSeat < seatTexts.Length)
            {
                seatTexts[model.viewSeat].text = model.text;
                _hideAt[model.viewSeat] = Time.time + showTime;
            }
            // onShow runs even when viewSeat is out of range and nothing was shown.
            model.onShow?.Invoke();
            return Task.CompletedTask;
        }

        void Update()
        {
            for (var i = 0; i < seatTexts.Length && i < _hideAt.Length; i++)
                if (_hideAt[i] > 0 && Time.time >= _hideAt[i])
                {
                    seatTexts[i].text = "";
                    _hideAt[i] = 0;
                }
        }
    }
}
