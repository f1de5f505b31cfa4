using System.Threading.Tasks;
using Common.GameModel;
using UnityEngine;

namespace Components.UI.PlayerInfo
{
    /// <summary>At Home, the info bar beside it (MyInfoView) shows a PlayerModel of the signed-in user pushed alone.</summary>
    [RequireComponent(typeof(MyInfoView))]
    public class MyInfoPlayerView : ModelingView<PlayerModel>
    {
        public override Task UpdateView(PlayerModel model) =>
            App.database.isInHome && model.info == App.database.UserData
                ? GetComponent<MyInfoView>().UpdateView(new MyInfoView.Model { playerModel = model })
                : Task.CompletedTask;
    }
}
