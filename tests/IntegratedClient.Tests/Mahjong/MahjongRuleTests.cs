/*
 * Checks the Mahjong win rules by building MahjongWinHand objects from groups of tile codes and
 * reading IsValid. MahjongRule accepts four groups of three plus a pair. It also accepts five
 * pairs plus a group of four identical codes. FindStraight searches for a run that starts from a
 * code. CSMJRule limits which pair may serve as the eye, with exceptions, and accepts the hand of
 * pairs, triplets and a single shown in the last test.
 */
using Mahjong.AI;
using Xunit;

namespace IntegratedClient.Tests.Mahjong
{
    public class MahjongRuleTests
    {
        /// <summary>
        /// Gathers codes into one group; each array passed to MahjongWinHand is one group of the
        /// hand.
        /// </summary>
        static int[] G(params int[] codes) => codes;

        [Fact]
        public void StandardRuleAcceptsFourSetsAndAPairAndRejectsOtherShapes()
        {
            var rule = new MahjongRule();
            var win = new MahjongWinHand(rule, new[] { G(1, 2, 3), G(4, 5, 6), G(12, 12, 12), G(20, 21, 22), G(9, 9) });
            Assert.True(win.IsValid);

            var sevenPairs = new MahjongWinHand(rule, new[] { G(1, 1), G(3, 3), G(5, 5), G(7, 7), G(11, 11), G(14, 14, 14, 14) });
            Assert.True(sevenPairs.IsValid);

            var tooFewSets = new MahjongWinHand(rule, new[] { G(1, 2, 3), G(4, 5, 6), G(12, 12, 12), G(9, 9) });
            Assert.False(tooFewSets.IsValid);
        }

        [Fact]
        public void StraightSearchStopsAtTheSuitEdge()
        {
            var rule = new MahjongRule();
            Assert.Equal(new[] { 7, 8, 9 }, rule.FindStraight(7, new[] { 8, 9, 10 }));
            // A run is found from 7 with 8 and 9, but none from 8 with 9 and 10: here 10 does not
            // continue a run after 9.
            Assert.Null(rule.FindStraight(8, new[] { 9, 10 }));
        }

        [Fact]
        public void CsmjRuleNeedsA258EyeUnlessTheHandAllowsAnyEye()
        {
            var rule = new CSMJRule();
            var eye258 = new MahjongWinHand(rule, new[] { G(1, 2, 3), G(4, 5, 6), G(12, 13, 14), G(20, 21, 22), G(5, 5) });
            Assert.True(eye258.IsValid);

            var otherEye = new MahjongWinHand(rule, new[] { G(1, 2, 3), G(4, 5, 6), G(12, 13, 14), G(20, 21, 22), G(9, 9) });
            // The sets are the same as above, but the pair 9,9 is refused where 5,5 was accepted.
            Assert.False(otherEye.IsValid);

            // The pair is 9,9 again, yet a hand made only of identical triples is accepted.
            var allTriples = new MahjongWinHand(rule, new[] { G(1, 1, 1), G(4, 4, 4), G(12, 12, 12), G(20, 20, 20), G(9, 9) });
            Assert.True(allTriples.IsValid);

            // With every code between 1 and 9, the 9,9 pair is accepted too.
            var oneSuit = new MahjongWinHand(rule, new[] { G(1, 2, 3), G(4, 5, 6), G(7, 8, 9), G(1, 1, 1), G(9, 9) });
            Assert.True(oneSuit.IsValid);
        }

        [Fact]
        public void CsmjAllEyeHandIsASpecialWin()
        {
            var rule = new CSMJRule();
            var allEyes = new MahjongWinHand(rule, new[] { G(2, 2), G(5, 5, 5), G(8, 8), G(11, 11, 11), G(17, 17), G(23) });
            Assert.True(allEyes.IsValid);

            // Changing only the last single from 23 to 24 makes the same hand fail.
            var oneStray = new MahjongWinHand(rule, new[] { G(2, 2), G(5, 5, 5), G(8, 8), G(11, 11, 11), G(17, 17), G(24) });
            Assert.False(oneStray.IsValid);
        }
    }
}
