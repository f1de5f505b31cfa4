using ChinesePokerAI;
using clojure.lang;
using Nornerio.ClojureTool;

namespace PokerGames.BT.Script
{
    /// <summary>
    /// Reads the rules engines' cards ({:suit :h :num :5}; jokers {:suit :j :num :r} for the big one, :b for the
    /// small one) and nums (:2 .. :9, :t, :j, :q, :k, :a) as card numbers.
    /// </summary>
    public static class ExtendPokerCard
    {
        public static TCardNo ToCardNo(this object card)
        {
            var suit = ClojureObjectConverter.CastKeyword(ClojureObjectConverter.Get(card, Clj.Keyword("suit")))?.Name;
            var num = ClojureObjectConverter.Get(card, Clj.Keyword("num"));
            var color = suit switch
            {
                "d" => TCardColor.ccDiamond,
                "c" => TCardColor.ccClub,
                "h" => TCardColor.ccHeart,
                "s" => TCardColor.ccSpade,
                "j" => TCardColor.ccJoker,
                _ => TCardColor.ccNone,
            };
            return CardsCommon.NewCard(color, color == TCardColor.ccJoker ? JokerPoint(num) : num.ToUCardNo());
        }

        public static TUCardNo ToUCardNo(this object num) => ClojureObjectConverter.CastKeyword(num)?.Name switch
        {
            "2" => TUCardNo.uc2,
            "3" => TUCardNo.uc3,
            "4" => TUCardNo.uc4,
            "5" => TUCardNo.uc5,
            "6" => TUCardNo.uc6,
            "7" => TUCardNo.uc7,
            "8" => TUCardNo.uc8,
            "9" => TUCardNo.uc9,
            "t" => TUCardNo.uc10,
            "j" => TUCardNo.ucJ,
            "q" => TUCardNo.ucQ,
            "k" => TUCardNo.ucK,
            "a" => TUCardNo.ucA,
            _ => TUCardNo.ucNone,
        };

        static TUCardNo JokerPoint(object num) => ClojureObjectConverter.CastKeyword(num)?.Name == "r" ? TUCardNo.ucRedJoker : TUCardNo.ucBlackJoker;
    }
}
