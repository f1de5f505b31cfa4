using System.Threading.Tasks;
using Common.GameModel;
using TMPro;
using UnityEngine;

namespace Components.UI.PlayerInfo
{
    /// <summary>The player's own info panel: the name and balance; reset clears it.</summary>
    public class MyInfoView : ModelingView<MyInfoView.Model>
    {
        public class Model
        {
            public PlayerModel playerModel;
            public bool reset;
        }

        [SerializeField] private TMP_Text text;

        public override Task UpdateView(Model model)
        {
            var info = model.reset ? null : model.playerModel?.info;
            text.text = info == null ? "" : $"{info.UserInfo?.nickName ?? info.Username} {model.playerModel.forceWuxing ?? info.UserInfo?.wuxing ?? 0}";
            return Task.CompletedTask;
        }
    }
}
