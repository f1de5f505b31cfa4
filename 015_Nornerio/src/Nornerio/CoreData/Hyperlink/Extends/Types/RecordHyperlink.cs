using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// A game record, by its code or as the user's last one, and what to do with it.
    /// </summary>
    public class RecordHyperlink : IHyperlink
    {
        public enum Target
        {
            [CommField("record.target/none")] None,
            [CommField("record.target/last")] Last,
            [CommField("record.target/temp")] Temp,
        }

        public enum Action
        {
            [CommField("record.action/view")] View,
            [CommField("record.action/redeem")] Redeem,
            [CommField("record.action/delete")] Delete,
            [CommField("record.action/mark")] Mark,
            [CommField("record.action/unmark")] UnMark,
            [CommField("record.action/collect")] Collect,
        }

        [CommField("record/target")] public Target target;
        [CommField("record/code")] public string recordCode;
        [CommField("record/action")] public Action action;
        [CommField("record/label")] public string label;
    }
}
