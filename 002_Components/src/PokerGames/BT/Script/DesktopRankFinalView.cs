using System.Threading.Tasks;
using TMPro;
using UnityEngine;

namespace PokerGames.BT.Script
{
    /// <summary>A seat's rank of the hand (0 first, shown as 第1名), before the seat; one view per view seat.</summary>
    public class DesktopRankFinalView : Components.ModelingView<DesktopRankFinalView.Model>
    {
        public class Model
        {
            public bool Show;
            public int SeatType;
            public int Rank;
        }

        [SerializeField] private int seat;
        [SerializeField] private TMP_Text text;

        public override Task UpdateView(Model model)
        {
            if (model.SeatType != seat) return Task.CompletedTask;
            gameObject.SetActive(model.Show);
            text.text = "第" + (model.Rank + 1) + "名";
            return Task.CompletedTask;
        }
    }
}
