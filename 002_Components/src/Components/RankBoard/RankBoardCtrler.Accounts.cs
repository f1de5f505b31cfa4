namespace Components.RankBoard
{
    /// <summary>
    /// The rank boards. Partial: here what the rank board hyperlink opens.
    /// </summary>
    public partial class RankBoardCtrler : SubCtrler
    {
        /// <summary>A rank board shown picture-in-picture.</summary>
        public class PIPModel
        {
            public string rankId;
        }

        public void ShowRankBoardPIP(string rankId) => PushToViewNoBlocking(new PIPModel { rankId = rankId });
    }
}
