using System.Linq;
using System.Threading.Tasks;

namespace Components.DataCenter
{
    public partial class DataBaseUpdater
    {
        /// <summary>
        /// Syncs the users' properties, their stored items among them, from the server (SyncUserInfo); each of them
        /// is known to the database from then on, with no info loaded while its sync failed.
        /// </summary>
        public Task SyncUsersStoredInfoAsync(string[] usernames) => Task.WhenAll(usernames.Select(SyncUserInfo));
    }
}
