using Components.Topic;
using Nornerio.ClojureTool;
using Nornerio.CoreData.Pattern.Extends;

namespace Components.DataCenter
{
    public static partial class ExtendGlobalDataCenter
    {
        /// <summary>
        /// The topic of a click, as its EDN data: {:type :action/click :action/id id :user/name .. :scene .. :data ..}.
        /// </summary>
        public static object BuildActionClickTopic(this GlobalDataCenter db, ActionTopic.ClickId clickId, object customData = null) =>
            Clj.Map(Clj.Keyword("type"), Clj.Keyword("action", "click"),
                Clj.Keyword("action", "id"), Clj.Keyword(clickId.GetBindName()),
                Clj.Keyword("user", "name"), db.CurrentUsername,
                Clj.Keyword("scene"), db.NowUserScene?.SceneType.ToString(),
                Clj.Keyword("data"), customData);
    }
}
