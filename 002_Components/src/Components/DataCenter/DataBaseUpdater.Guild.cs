using System;
using Nornerio.CoreData.User;
using UniRx;

namespace Components.DataCenter
{
    public partial class DataBaseUpdater
    {
        /// <summary>
        /// The info of the user of that name that App.database keeps (the signed-in user's), at once; for a user it
        /// keeps none of, nothing.
        /// </summary>
        public IObservable<UserPropInfo> GetOrSyncUserInfo(string username)
        {
            var data = App.database.UserData;
            return data != null && data.UserInfo.userName == username
                ? Observable.Return(data.UserInfo)
                : Observable.Empty<UserPropInfo>();
        }
    }
}
