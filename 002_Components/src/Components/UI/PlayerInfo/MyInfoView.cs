/*
 * Fills the player's info bar from a model, or blanks it when reset is set or no player is given.
 */
using System.Threading.Tasks;
using Common.GameModel;
using UnityEngine;
using UnityEngine.UI;

namespace Components.UI.PlayerInfo
{
    /// <summary>The signed-in player's info bar: the name, the wuxing and the gems; reset clears it.</summary>
    public class MyInfoView : ModelingView<MyInfoView.Model>
    {
        public class Model
        {
            public PlayerModel playerModel;
            public bool reset;
        }

        [SerializeField] private UserAndAliasNameView nameView;
        [SerializeField] private Text wuxingText;
        [SerializeField] private Text gemText;

        public override Task UpdateView(Model model)
        {
            // reset overrides playerModel, so both cases take the same null path: empty texts and
            // the default name mode.
            var player = model.reset ? null : model.playerModel;
            var info = player?.info?.UserInfo;
            // The name prefers UserInfo.userName and falls back to info.Username; with no player
            // it is empty.
            nameView.Show(player == null ? "" : info?.userName ?? player.info?.Username, info?.nickName, player?.nameMode ?? default);
            wuxingText.text = player == null ? "" : player.Wuxing.ToString();
            gemText.text = player == null ? "" : player.Gem.ToString();
            return Task.CompletedTask;
        }
    }
}
