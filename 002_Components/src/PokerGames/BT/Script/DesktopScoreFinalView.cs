using System.Threading.Tasks;
using TMPro;
using UnityEngine;

namespace PokerGames.BT.Script
{
    /// <summary>A seat's score of the hand, on the table before the seat; one view per view seat.</summary>
    public class DesktopScoreFinalView : Components.ModelingView<DesktopScoreFinalView.Model>
    {
        public class Model
        {
            public bool show;
            public int SeatType;
            public int Score;
        }

        [SerializeField] private int seat;
        [SerializeField] private TMP_Text text;

        public override Task UpdateView(Model model)
        {
            if (model.SeatType != seat) return Task.CompletedTask;
            gameObject.SetActive(model.show);
            text.text = model.Score > 0 ? "+" + model.Score : model.Score.ToString();
            return Task.CompletedTask;
        }
    }
}
