using System.Threading.Tasks;
using TMPro;
using UnityEngine;

namespace Common.GameModel.View
{
    /// <summary>The player at a view seat: the name, or nothing once the player quitted.</summary>
    public class SeatPlayerView : Components.ModelingView<PlayerModel>
    {
        [SerializeField] private int seat;
        [SerializeField] private TMP_Text nameText;

        public override Task UpdateView(PlayerModel model)
        {
            if (model.seat != seat) return Task.CompletedTask;
            var joined = model.status == PlayerModel.Status.Joined && model.info?.Username != null;
            nameText.text = joined ? model.info.UserInfo?.nickName ?? model.info.Username : "";
            return Task.CompletedTask;
        }
    }
}
