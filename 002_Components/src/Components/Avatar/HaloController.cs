using System;
using System.Linq;
using Nornerio.CoreData.User;

namespace Components.Avatar
{
    /// <summary>The halos around the avatars of a game's players.</summary>
    public static class HaloController
    {
        /// <summary>A halo model per seat of the players, in seat order; a player of no info gets none.</summary>
        public static void RefreshHalosAfterGameStart(UserPropInfo[] players, Action<object> pushToView)
        {
            foreach (var (info, seat) in players.Select((p, i) => (p, i)).Where(p => p.p != null))
                pushToView(new HaloModel { seat = seat, userName = info.userName });
        }
    }

    /// <summary>The halo at a seat's avatar, of the user's halo items.</summary>
    public class HaloModel
    {
        public int seat;
        public string userName;
    }
}
