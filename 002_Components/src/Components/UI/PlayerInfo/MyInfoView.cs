using System.Threading.Tasks;
using Common.GameModel;
using UnityEngine;
using UnityEngine.UI;

namespace Components.UI.PlayerInfo
{
    /// <summary>The signed-in player's info bar: the name, the wuxing and the gems.</summary>
    public class MyInfoView : ModelingView<MyInfoView.Model>
    {
        public class Model
        {
            public PlayerModel playerModel;
        }

        [SerializeField] private UserAndAliasNameView nameView;
        [SerializeField] private Text wuxingText;
        [SerializeField] private Text gemText;

        public override Task UpdateView(Model model)
        {
            var player = model.playerModel;
            var info = player.userData?.UserInfo;
            nameView.Show(info?.userName, info?.nickName, player.nameMode);
            wuxingText.text = player.Wuxing.ToString();
            gemText.text = player.Gem.ToString();
            return Task.CompletedTask;
        }
    }
}
