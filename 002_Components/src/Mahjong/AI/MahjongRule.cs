/*
 * Defines the winning-hand rules over integer tile codes and validates grouped hands against them.
 * MahjongRule offers group checks (pair, triple, gang, straight), finders that pull those groups
 * from a pool, and the group-count and pair checks that subclasses override. MahjongWinHand runs
 * the checks in order: special win first, then group count, then the pair, which may be free under
 * the free-pair rule. It then sorts the groups so that hands built from the same groups in any
 * order compare equal.
 */
using GameBase;
using System;
using System.Collections.Generic;
using System.Linq;
using static GameBase.SysImport;

namespace Mahjong.AI
{
    /// <summary>
    /// 麻将牌型 {int[]}：[code | 有"牌码" 设定的卡牌 {any}] <=> {int[]} ->
    /// <para>  游戏规则，考虑：胡牌条件</para>
    /// 1. 检查单牌是否属于牌型约定 {FindXXX}；<para></para>
    /// 2. 检查一把牌是否胡牌 {IsValid} <para>  解释：牌型约定，又名"牌型规则"。这是游戏的基础逻辑；</para>
    /// 3. 所有候选组 {GetGroupFuncs} <para></para>
    /// </summary>
    public class MahjongRule
    {
        /// <summary>
        /// Upper bound of the tile-code range; CSMJRule lowers it to 27.
        /// </summary>
        public virtual int endCode => 42;
        /// <summary>
        /// Null means no restriction, so ValidateJiang accepts any pair.
        /// </summary>
        public virtual int[] jiangCodes => null;

        protected bool IsPair(IEnumerable<int> codes) => IsSameOfCount(codes, 2);
        protected bool IsTriple(IEnumerable<int> codes) => IsSameOfCount(codes, 3);
        protected bool IsGang(IEnumerable<int> codes) => IsSameOfCount(codes, 4);
        /// <summary>
        /// Counts by multiplicity; for example [3,3,3] is a triple, while [3,3] with an expected
        /// count of 3 is not.
        /// </summary>
        protected virtual bool IsSameOfCount(IEnumerable<int> codes, int expectedCount)
        {
            return codes.Count() == expectedCount && codes.Distinct().Count() == 1;
        }
        /// <summary>
        /// Codes must rise by one in the given order: [4,5,6] passes and [6,5,4] does not.
        /// </summary>
        protected virtual bool IsStraight(IEnumerable<int> codes)
        {
            if (codes.Count() != 3) return false;
            if (!IsSameCategory(codes)) return false;
            var cs = codes.ToArray();
            return (cs[1] - cs[0] == 1) && (cs[2] - cs[1] == 1);
        }
        /// <summary>
        /// Categories come from TilePrettyValue, so a run of consecutive codes that crosses a
        /// category boundary is rejected.
        /// </summary>
        protected virtual bool IsSameCategory(IEnumerable<int> codes)
        {
            var pvs = new TilePrettyValue[codes.Count()];
            codes.ForEach((code, i) => pvs[i] = new TilePrettyValue(code));
            return pvs.Distinct(new TileCategoryEqualityComparer()).Count() == 1;
        }
        /// <summary>
        /// 查找与 code 相同的杠（四个）<para></para>
        /// Find those with the same code, "Gang"-type, that is, with the same "tile" of four counts.
        /// </summary>
        /// <returns>返回：找出与 code 相同的杠（四个） | 如果没有则返回 null</returns>
        public int[] FindGang(int code, IEnumerable<int> pool)
        {
            return FindSameCodes(code, pool, 4);
        }
        public int[] FindTriple(int code, IEnumerable<int> pool)
        {
            return FindSameCodes(code, pool, 3);
        }
        /// <summary>
        /// Only code+1 and code+2 are looked for in the pool, so code itself need not be present; a
        /// run that crosses categories returns null.
        /// </summary>
        public int[] FindStraight(int code, IEnumerable<int> pool)
        {
            var p = pool.ToList();
            bool e1 = false;
            bool e2 = false;
            foreach (var i in p)
            {
                if (!e1 && i == code + 1) e1 = true;
                if (!e2 && i == code + 2) e2 = true;
                if (e1 && e2) break;
            }
            if (e1 && e2)
            {
                var ret = new int[] { code, code + 1, code + 2 };
                if (!IsStraight(ret)) return null;
                return ret;
            }
            return null;
        }
        public int[] FindPair(int code, IEnumerable<int> pool)
        {
            return FindSameCodes(code, pool, 2);
        }
        /// <summary>
        /// Returns exactly count copies when the pool holds at least that many; for example, code 3
        /// with pool [3,3,5] gives [3,3] for count 2 and null for count 3.
        /// </summary>
        protected int[] FindSameCodes(int code, IEnumerable<int> pool, int count)
        {
            var ret0 = pool.Where(c => c == code);
            if (ret0.Count() < count) return null;
            return ret0.Take(count).ToArray();
        }
        /// <summary>
        /// 返回牌型规则中，描述“潜在牌型”的方法<para></para>
        /// 这些不够完整的牌组，称为：潜在牌型
        /// </summary>
        public virtual Func<int, IEnumerable<int>, int[]>[] GetGroupFuncs()
        {
            // Order is gang, triple, straight, pair; callers that try these in sequence see larger
            // groups first.
            return new Func<int, IEnumerable<int>, int[]>[]
            {
                FindGang,
                FindTriple,
                FindStraight,
                FindPair
            };
        }
        // 特殊牌形 {bool}
        public virtual bool IsSpecialWin(int[][] groups) => false;
        // 必须：合适的分组数量 {bool}
        #region ValidateGroupNum
        public virtual bool ValidateGroupNum(int[][] groups)
        {
            // Standard shape: four groups of three or four plus exactly one pair, with no other
            // sizes.
            if (groups.Count(g => g.Length == 3 || g.Length == 4) == 4
                && groups.Count(g => g.Length == 2) == 1
                && groups.Count(g => g.Length < 2 || g.Length > 4) == 0)
                return true;
            // Pair shape: each gang counts as two pairs, so 5 pairs plus 1 gang gives 7 and
            // passes.
            if (groups.All(g => g.Length == 2 || g.Length == 4))
            {
                return groups.Count(g => g.Length == 2)
                    + groups.Count(g => g.Length == 4) * 2 == 7;
            }
            return false;
        }
        #endregion
        // 乱将：任意对子都可作将 {bool}
        public virtual bool IsLuanJiang(int[][] groups) => false;
        // 将牌（眼牌）校验 {bool}
        public virtual bool ValidateJiang(int[] jiangPair, bool isLuanJiang)
        {
            // Free-pair hands skip the code check once the two tiles match.
            if (!IsPair(jiangPair)) return false;
            if (isLuanJiang) return true;
            if (jiangCodes == null || jiangCodes.Length == 0) return true;
            return jiangPair.All(j => jiangCodes.Contains(j));
        }

        /// <summary>
        /// Lower bound of the tile-code range, matching endCode.
        /// </summary>
        public int startCode = 1;
    }

    /// <summary>
    /// Holds a rule and a grouping, records whether the hand wins at construction and supports
    /// ordering and equality across hands.
    /// </summary>
    public class MahjongWinHand
    {
        MahjongRule _rule;
        int[][] _groups;
        public bool IsValid { get; private set; }
        public MahjongWinHand(MahjongRule rule, int[][] groups)
        {
            _rule = rule;
            _groups = groups;
            // Validation runs before the sort, but it only counts groups and takes the first pair,
            // so the order does not change the result.
            IsValid = Validate();

            // Sorts the caller's array in place.
            Array.Sort(_groups, new GroupComparer());
        }
        bool Validate()
        {
            if (_rule.IsSpecialWin(_groups)) return true; //     特殊牌型优先
            if (!_rule.ValidateGroupNum(_groups)) return false; //   分组的量正确
            return _rule.ValidateJiang(GetJiangPair(), _rule.IsLuanJiang(_groups)); //  正常按照胡牌规则
        }
        int[] GetJiangPair()
        {
            // Returns null when there is no pair, which IsPair then rejects.
            return _groups.FirstOrDefault(g => g.Length == 2);
        }

        public override string ToString()
        {
            return string.Format("[Winhand({0}){1}] {2}",
                _rule.GetType().Name, (IsValid ? "<V>" : "<X>"), printArray(_groups.Select(grp => printArray(grp, ",")), "|"));
        }

        public class GroupComparer : IComparer<int[]>
        {
            /// <summary>
            /// Shorter groups sort first, then groups compare element by element; for example [2,2]
            /// comes before [1,2,3], and [1,2,3] before [1,2,4].
            /// </summary>
            public int Compare(int[] x, int[] y)
            {
                var ret = x.Length - y.Length;
                if (ret != 0) return ret;
                for (int i = 0; i < x.Length; i++)
                {
                    var _x = x[i];
                    var _y = y[i];
                    if (_x != _y) return _x - _y;
                }
                return 0;
            }
        }
        public class Equality : IEqualityComparer<MahjongWinHand>
        {
            public bool Equals(MahjongWinHand x, MahjongWinHand y)
            {
                // Rules are compared by reference, so two instances of the same rule class are not
                // equal.
                if (x._rule != y._rule) return false;
                if (x._groups.Length != y._groups.Length) return false;
                var comp = new GroupComparer();
                for (int i = 0; i < x._groups.Length; i++)
                {
                    var gl1 = x._groups[i];
                    var gl2 = y._groups[i];
                    if (comp.Compare(gl1, gl2) != 0) return false;
                }
                return true;
            }

            /// <summary>
            /// Built from the rule's type name and the XOR of all codes, so it does not depend on
            /// group order; a pair [3,3] cancels to 0.
            /// </summary>
            public int GetHashCode(MahjongWinHand obj)
            {
                var val = obj._rule.GetType().Name.GetHashCode();
                int codeVal = 0;
                obj._groups.ForEach(grp =>
                grp.ForEach(code =>
                {
                    codeVal ^= code;
                }));
                return codeVal ^ val;
            }
        }
    }
}
