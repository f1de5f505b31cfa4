using System;
using Components.Extend;
using Components.Topic.ActionTopic;
using Nornerio.CoreData.Extend;
using Nornerio.CoreData.Pattern.Extends;
using Robertluo;

namespace Components.DataCenter
{
    public static class ExtendGlobalDataCenter
    {
        /// <summary>The user's click as it happened now, with what the caller adds (a text goes as :action/extra).</summary>
        public static ActionClickTopic BuildActionClickTopic(this GlobalDataCenter db, ClickId clickId, string extra = null) =>
            extra == null ? BuildActionClickTopic(db, clickId, (IEdnData)null) : BuildActionClickTopic(db, clickId, new RawEdnKeyValues(new Tuple<Edn, Edn>(Edn.Kw("action", "extra"), extra.ToEString())));

        /// <summary>The user's click as it happened now, with the data the caller adds.</summary>
        public static ActionClickTopic BuildActionClickTopic<T>(this GlobalDataCenter db, ClickId clickId, T customData) where T : IEdnData =>
            new ActionClickTopic(clickId, new BasicContext
            {
                Username = db.CurrentUsername,
                Scene = App.SceneLoader.NowSceneName,
                Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
            }, customData);
    }
}
