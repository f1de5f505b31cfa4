/*
 * Writes the level card and each camp's level into one text line, and hides the object when the
 * model says not to show it.
 */
using System.Linq;
using System.Threading.Tasks;
using Nornerio.ClojureTool;
using TMPro;
using UnityEngine;

namespace PokerGames.GD
{
    /// <summary>Shows the hand's level card and the camps' levels ("级牌 5 我方 5 对方 3").</summary>
    public class DeclareLevelView : Components.ModelingView<DeclareLevelViewModel>
    {
        [SerializeField] private TMP_Text text;

        public override Task UpdateView(DeclareLevelViewModel model)
        {
            gameObject.SetActive(model.Show);
            if (!model.Show) return Task.CompletedTask;
            // Levels arrive as objects; each is cast to a keyword and its name upper-cased, and a
            // null cast leaves that level blank.
            string Num(object level) => level.CastKeyword()?.Name.ToUpperInvariant();
            // A null item list gives no camp entries, and an active camp gets a trailing *.
            var camps = (model.LevelItems ?? new DeclareLevelViewModel.Item[0])
                .Select(i => (i.IsSelf ? "我方 " : "对方 ") + Num(i.Level) + (i.IsActive ? "*" : ""));
            text.text = "级牌 " + Num(model.CurrentLevel) + " " + string.Join(" ", camps);
            return Task.CompletedTask;
        }
    }
}
