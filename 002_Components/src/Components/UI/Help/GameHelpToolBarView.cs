using System.Threading.Tasks;
using Nornerio.ClojureTool;
using TMPro;
using UnityEngine;

namespace Components.UI.Help
{
    /// <summary>The room's help bar: the help of the field's game.</summary>
    public class GameHelpToolBarView : ModelingView<GameHelpToolBarView.Model>
    {
        public class Model
        {
            public bool show;
            public string helpUrl;
        }

        /// <summary>The help of a field (its :field/help-url); none for a field without it.</summary>
        public static Model ModelFromField(object field)
        {
            var url = field.Get(Clj.Keyword("field", "help-url")).CastString();
            return new Model { show = url != null, helpUrl = url };
        }

        [SerializeField] private TMP_Text text;

        public override Task UpdateView(Model model)
        {
            gameObject.SetActive(model.show);
            text.text = model.helpUrl ?? "";
            return Task.CompletedTask;
        }
    }
}
