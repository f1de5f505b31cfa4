/*
 * Adjusts the base rule for a variant: the eligible pair codes are fixed, and further special and
 * free-pair hand shapes are recognised. It also adds a single-tile group finder to the candidate
 * group functions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Mahjong.AI
{
    public class CSMJRule : MahjongRule
    {
        /// <summary>
        /// Every third code from 2 to 26, all below endCode 27.
        /// </summary>
        readonly int[] JIANG_CODES = new int[] { 2, 5, 8, 11, 14, 17, 20, 23, 26 };
        public override int endCode => 27;
        public override int[] jiangCodes { get { return JIANG_CODES; } }
        #region 特殊牌形
        /// <summary>
        /// A hand qualifies if the base rule accepts it or if every tile is an eligible pair code.
        /// </summary>
        public override bool IsSpecialWin(int[][] groups)
        {
            return base.IsSpecialWin(groups) || Is将将胡(groups);
        }
        #endregion
        #region 乱将牌型：清一色、碰碰胡
        public override bool IsLuanJiang(int[][] groups)
        {
            return base.IsLuanJiang(groups)
                || this.Is清一色(groups)
                || this.Is碰碰胡(groups);
        }
        /// <summary>
        /// Uses the first group's category as the reference; any group with mixed categories, or
        /// with a different category, fails the check.
        /// </summary>
        private bool Is清一色(int[][] groups)
        {
            var cate = TileCategory.None;
            foreach (var g in groups)
            {
                var cs = g.Select(code => new TilePrettyValue(code).category).Distinct();
                if (cs.Count() > 1) return false; // 同一个 TILE 内部检查
                var other = cs.ElementAt(0);
                if (cate == TileCategory.None) cate = other; // 参照系
                else if (cate != other) return false;
            }
            return true;
        }
        /// <summary>
        /// With no straight anywhere, the hand contains only pairs, triples and gangs.
        /// </summary>
        private bool Is碰碰胡(int[][] groups)
        {
            // 不含顺子
            foreach (var g in groups)
                if (IsStraight(g)) return false;
            return true;
        }
        #endregion
        #region 带“将牌”的特色牌型
        /// <summary>
        /// Except removes the eligible codes, so any code left over means the group fails; for
        /// example, a group [2,5,8] passes and a group [2,3] fails.
        /// </summary>
        public bool Is将将胡(int[][] groups)
        {
            // 所有牌都必须是将牌
            foreach (var g in groups)
                if (g.Except(jiangCodes).Any()) return false;
            return true;
        }
        #endregion
        #region 叫牌
        /// <summary>
        /// Appends FindSingleJiang after the base finders, so it is tried last.
        /// </summary>
        public override Func<int, IEnumerable<int>, int[]>[] GetGroupFuncs()
        {
            return base.GetGroupFuncs().Concat(new Func<int, IEnumerable<int>, int[]>[] { FindSingleJiang }).ToArray();
        }
        int[] FindSingleJiang(int code, IEnumerable<int> pool)
        {
            if (jiangCodes.Contains(code)) return new int[] { code };
            return null;
        }
        #endregion
    }
}
