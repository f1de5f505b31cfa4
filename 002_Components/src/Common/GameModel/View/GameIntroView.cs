/*
 * Shows or hides the intro object by the model's state, and sets its text to one fixed phrase per
 * state.
 */
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

namespace Common.GameModel.View
{
    /// <summary>The game's intro over the table: its state in words.</summary>
    public class GameIntroView : Components.ModelingView<GameIntroModel>
    {
        [SerializeField] private TMP_Text text;

        public override Task UpdateView(GameIntroModel model)
        {
            // In the Off state the object is hidden, and its text falls to the empty default.
            gameObject.SetActive(model.state != GameIntroModel.State.Off);
            text.text = model.state switch
            {
                GameIntroModel.State.Ready => "等待开局",
                GameIntroModel.State.Play => model.needHighlightServer ? "开局 (新场)" : "开局",
                GameIntroModel.State.Balance => "结算",
                _ => "",
            };
            return Task.CompletedTask;
        }
    }
}
