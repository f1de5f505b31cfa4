using System.Linq;
using Components.User;
using System.Threading.Tasks;

namespace Components.DataCenter
{
    public partial class DataBaseUpdater
    {
        /// <summary>
        /// Makes the database know each of the users: one it lacks is known by name, with no info loaded, until
        /// the user's info is synced.
        /// </summary>
        public Task SyncUsersStoredInfoAsync(string[] usernames)
        {
            foreach (var name in usernames.Where(n => App.database.UserInfos[n] == null)) App.database.PutUser(new UserData(name));
            return Task.CompletedTask;
        }
    }
}
