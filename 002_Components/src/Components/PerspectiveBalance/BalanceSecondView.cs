/*
 * Shows a game's settlement panel and passes its three button clicks to the handlers of the model
 * on display. UpdateView keeps the model, and each click takes it through Take. After one click
 * every button does nothing until the next UpdateView.
 */
using System.Linq;
using System.Threading.Tasks;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Components.PerspectiveBalance
{
    /// <summary>The balance panel: a row per player ("seat 0 胜 得分 2 +200"), the tax, and the next-game, continue and return buttons.</summary>
    public class BalanceSecondView : ModelingView<BalanceSecondModel>
    {
        [SerializeField] private TMP_Text rowsText;
        [SerializeField] private TMP_Text taxText;
        [SerializeField] private Button nextGameBtn;
        [SerializeField] private Button continueBtn;
        [SerializeField] private Button returnBtn;

        private BalanceSecondModel _model;

        void Awake()
        {
            // The listeners are added once and reach the model only through Take, so they act on
            // whatever model is shown at the time of the click.
            nextGameBtn.onClick.AddListener(() => Take()?.nextGameModel?.Choose(true));
            continueBtn.onClick.AddListener(() => Take()?.onContinueGame?.Invoke());
            returnBtn.onClick.AddListener(() => Take()?.onReturn?.Invoke());
        }

        /// <summary>The shown balance, once: a panel's buttons act on it only for the first click.</summary>
        private BalanceSecondModel Take()
        {
            var model = _model;
            _model = null;
            return model;
        }

        public override Task UpdateView(BalanceSecondModel model)
        {
            gameObject.SetActive(model.isShow);
            if (!model.isShow)
            {
                // Hiding drops the kept model, so a late click on the hidden panel does nothing.
                _model = null;
                return Task.CompletedTask;
            }
            _model = model;
            // A row holds the seat, the win or loss mark, each item's name and value, the money
            // change with "+" for zero and above, and an optional big-winner tag. For example,
            // seat 1 winning with item 得分 2 and a change of 200 gives "1 胜 得分 2 +200".
            rowsText.text = string.Join("\n", model.playerBalanceSecondModels.Select(p =>
                $"{p.seat} {(p.isWon ? "胜" : "负")} " + string.Join(" ", p.balanceItems.Select(i => i.name + " " + i.value))
                + $" {(p.playerInfoChangesModel.moneyChange >= 0 ? "+" : "")}{p.playerInfoChangesModel.moneyChange}" + (p.isBigWin ? " 大赢家" : "")));
            taxText.text = "税 " + model.tax;
            nextGameBtn.gameObject.SetActive(model.nextGameModel?.canNextGame ?? false);
            returnBtn.gameObject.SetActive(model.showReturnBtn);
            model.onShow?.Invoke();
            return Task.CompletedTask;
        }
    }
}
