/*
 * Writes the hand's result name with a win or loss mark, and clears the text while hidden.
 */
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

namespace PokerGames.GD
{
    /// <summary>The hand's result in words over the table.</summary>
    public class Game3DTextResultView : Components.ModelingView<Game3DTextResultViewModel>
    {
        [SerializeField] private TMP_Text text;

        public override Task UpdateView(Game3DTextResultViewModel model)
        {
            gameObject.SetActive(model.Show);
            // AsWinner appends " 胜", otherwise " 负" is appended.
            text.text = model.Show ? model.ResultName + (model.AsWinner ? " 胜" : " 负") : "";
            return Task.CompletedTask;
        }
    }
}
