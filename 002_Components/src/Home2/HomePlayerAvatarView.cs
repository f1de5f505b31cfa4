/*
 * Fills the home avatar view from a user record and names the user by nickname or by account name.
 */
using System.Threading.Tasks;
using Components;
using Nornerio.CoreData.User;
using UnityEngine;
using UnityEngine.UI;

namespace Home2
{
    /// <summary>The avatar of the user whose home is shown, with their name.</summary>
    public class HomePlayerAvatarView : ModelingView<HomePlayerAvatarView.Model>
    {
        public class Model
        {
            public UserPropInfo UserInfo;
        }

        [SerializeField] private Text nameText;

        public UserPropInfo Shown { get; private set; }

        public override Task UpdateView(Model model)
        {
            Shown = model.UserInfo;
            // Falls back to userName when nickName is null or empty; a null UserInfo leaves the
            // text null.
            nameText.text = string.IsNullOrEmpty(model.UserInfo?.nickName) ? model.UserInfo?.userName : model.UserInfo.nickName;
            return Task.CompletedTask;
        }
    }
}
