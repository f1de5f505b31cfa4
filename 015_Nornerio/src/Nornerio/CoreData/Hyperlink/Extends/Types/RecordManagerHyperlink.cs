/*
 * Holds one value: the record manager view a hyperlink asks for, read from the data's "view-id"
 * key and matched to an enum member by that member's bind name.
 */
using Nornerio.CoreData.Pattern;

namespace Nornerio.CoreData.Hyperlink.Extends.Types
{
    /// <summary>
    /// The record manager at one of its tabs, or closed.
    /// </summary>
    public class RecordManagerHyperlink : IHyperlink
    {
        public enum ViewId
        {
            [CommField("view-id/play-record")] Tab_PlayRecord,
            [CommField("view-id/collect-record")] Tab_CollectRecord,
            [CommField("view-id/local-collected")] Tab_LocalCollected,
            [CommField("view-id/player-share")] Tab_PlayerShare,
            [CommField("view-id/close")] Close,
        }

        /// <summary>
        /// The enum is not nullable, so a link without a view-id leaves this at Tab_PlayRecord, the
        /// zero value; reordering the members would change that default.
        /// </summary>
        [CommField("view-id")] public ViewId viewId;
    }
}
