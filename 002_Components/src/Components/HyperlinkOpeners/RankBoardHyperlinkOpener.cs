/*
 * Opens a rank-board hyperlink by calling ShowRankBoardPIP with its rank id, then returns the same
 * hyperlink.
 */
using Nornerio.CoreData.Hyperlink;
using Nornerio.CoreData.Hyperlink.Extends.Types;
using System;
using System.Threading.Tasks;
using UnityEngine;

namespace Components.HyperlinkOpeners
{
    public class RankBoardHyperlinkOpener : AHyperlinkOpener<RankBoardHyperlink>
    {
        private Components.RankBoard.RankBoardCtrler _rankBoardCtrler;

        public RankBoardHyperlinkOpener(Components.RankBoard.RankBoardCtrler rankBoardCtrler)
        {
            _rankBoardCtrler = rankBoardCtrler;
        }

        public override async Task<RankBoardHyperlink> OpenAsync(RankBoardHyperlink hyperlink)
        {
            _rankBoardCtrler.ShowRankBoardPIP(hyperlink.rankId);
            // This only makes the method async; the board call has already run before the await.
            await Task.CompletedTask;
            return hyperlink;
        }
    }
}
