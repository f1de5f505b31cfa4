using System;
using UniRx;

namespace Components.User
{
    /// <summary>
    /// The alias lookup that the guild and chat views call, as UserCtrler.cs has it; that file is not in the build
    /// yet, and when it is, this one goes.
    /// </summary>
    public partial class UserCtrler
    {
        public static IDisposable UpdateAsAliasAndUsername(string username, Action<string> action)
        {
            return App.dataUpdater.GetOrSyncUserInfo(username)
            .Subscribe(info =>
            {
                // An empty nickname leaves the action uncalled, so the caller keeps whatever it
                // showed before.
                if (!string.IsNullOrEmpty(info.nickName))
                {
                    action(info.nickName + "-" + username);
                }
            });
        }
    }
}
