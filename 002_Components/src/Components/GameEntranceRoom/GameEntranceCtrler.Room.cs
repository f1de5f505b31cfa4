using Nornerio.ClojureTool;

namespace Components.GameEntrance
{
    public partial class GameEntranceCtrler
    {
        /// <summary>Queues again at the queue's fields (the client system's :hyperlink.type/game-queue).</summary>
        public static void ContinueQueue(string source = null) =>
            AppIntegrated.HyperlinkContext.OpenHyperlinks(Clj.Read("{:hyperlink/type :hyperlink.type/game-queue}"));

        /// <summary>Hides the entrance's field and selection panels.</summary>
        public static void HideFieldViews() =>
            AppIntegrated.HyperlinkContext.OpenHyperlinks(Clj.Read("{:hyperlink/type :hyperlink.type/bridge-view :bridge-view-id :bridge-view-id/game-entrance :show-field false :show-selection false}"));
    }
}
