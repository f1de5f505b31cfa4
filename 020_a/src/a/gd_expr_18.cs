/*
 * Computes the candidate moves for each act of nornerio.gd's act-available-moves multimethod, and
 * defines setup, allow-acts and can-auto-pass?. GdMoves holds the shared keywords and var lookups,
 * plus helpers that read the state map's :rules, :players, :on-turn and :next-acts. Each
 * GdActMoves subclass builds one act's vector of moves; the base class then passes that vector,
 * with the rules, through wrap-non-interact. gd_expr_21 creates the multimethod, which dispatches
 * on the act. gd_expr_22 onward add one method per act keyword, so 21 must run first.
 */
using System;
using System.Collections.Generic;
using clojure.lang;

/// <summary>
/// Keys and lookups shared by the act-available-moves methods and the advance methods written
/// alongside them.
/// </summary>
internal static class GdMoves
{
    /// <summary>
    /// Keywords are interned, so the lookups and the identity checks against these fields (==)
    /// match any equal keyword built elsewhere.
    /// </summary>
    internal static readonly Keyword ActKey = Keyword.intern(null, "act");
    internal static readonly Keyword PosKey = Keyword.intern(null, "pos");
    internal static readonly Keyword RulesKey = Keyword.intern(null, "rules");
    internal static readonly Keyword PlayersKey = Keyword.intern(null, "players");
    internal static readonly Keyword OnTurnKey = Keyword.intern(null, "on-turn");
    internal static readonly Keyword NextActsKey = Keyword.intern(null, "next-acts");
    internal static readonly Keyword CardsKey = Keyword.intern(null, "cards");
    internal static readonly Keyword CardKey = Keyword.intern(null, "card");
    internal static readonly Keyword CampsKey = Keyword.intern(null, "camps");
    internal static readonly Keyword ReasonKey = Keyword.intern(null, "reason");
    internal static readonly Keyword FromPosKey = Keyword.intern(null, "from-pos");
    internal static readonly Keyword ToPosKey = Keyword.intern(null, "to-pos");
    internal static readonly Keyword DirectsKey = Keyword.intern(null, "directs");
    internal static readonly Keyword ProgressKey = Keyword.intern(null, "progress");
    internal static readonly Keyword PreFinishOrdersKey = Keyword.intern(null, "pre-finish-orders");
    internal static readonly Keyword LevelCardNumKey = Keyword.intern(null, "level-card-num");
    internal static readonly Keyword AdminPosKey = Keyword.intern(null, "admin-pos");
    internal static readonly Keyword PlayKey = Keyword.intern(null, "play");
    internal static readonly Keyword PayTributeKey = Keyword.intern(null, "pay-tribute");
    internal static readonly Keyword DeclareRepayTributeKey = Keyword.intern(null, "declare-repay-tribute");
    internal static readonly Keyword RepayTributeKey = Keyword.intern(null, "repay-tribute");
    /// <summary>
    /// Vars are resolved once, here; each call site reads getRawRoot at call time, so a later
    /// rebinding of the root is still seen.
    /// </summary>
    internal static readonly Var WrapNonInteractVar = RT.var("nornerio.gd", "wrap-non-interact");
    internal static readonly Var VerifyActVar = RT.var("nornerio.gd", "verify-act");
    internal static readonly Var AssertExVar = RT.var("nornerio.gd", "assert-ex");
    internal static readonly Var MergeVar = RT.var("clojure.core", "merge");
    internal static readonly Var ConjVar = RT.var("clojure.core", "conj");
    internal static readonly Var FinishOrderPosVar = RT.var("nornerio.gd.core", "finish-order->pos");
    internal static readonly Var CardsStrengthVar = RT.var("nornerio.gd.combination", "cards-strength");

    /// <summary>
    /// A missing key, or a null map, gives null.
    /// </summary>
    internal static object Get(object m, Keyword k) => RT.get(m, k);

    /// <summary>
    /// Seats are indexes into the :players vector; RT.nth with a null not-found value returns null
    /// for an index past the end.
    /// </summary>
    internal static object Player(object state, object pos) => RT.nth(PlayersKey.invoke(state), RT.intCast(pos), null);

    /// <summary>
    /// Reading a keyword off a null player gives null, so a seat that does not exist has a null
    /// hand.
    /// </summary>
    internal static object Hand(object state, object pos) => CardsKey.invoke(Player(state, pos));

    /// <summary>
    /// Starts from {:act act :pos pos} and assocs the rest as alternating key/value pairs. For
    /// example, Move(:deal, 2, :flop-card, c) gives {:act :deal, :pos 2, :flop-card c}. An odd kvs
    /// length throws IndexOutOfRangeException on the last key. A pair that repeats :act or :pos
    /// overwrites it.
    /// </summary>
    internal static IPersistentMap Move(Keyword act, object pos, params object[] kvs)
    {
        IPersistentMap m = RT.mapUniqueKeys(ActKey, act, PosKey, pos);
        for (int i = 0; i < kvs.Length; i += 2) m = m.assoc(kvs[i], kvs[i + 1]);
        return m;
    }

    /// <summary>
    /// Called for its effect; whatever verify-act returns is discarded.
    /// </summary>
    internal static void Verify(object state, object move) => ((IFn)VerifyActVar.getRawRoot()).invoke(state, move);

    /// <summary>
    /// data is turned into a map of alternating keys and values, so it needs an even length and
    /// distinct keys.
    /// </summary>
    internal static void Assert(bool condition, params object[] data) =>
        ((IFn)AssertExVar.getRawRoot()).invoke(condition, RT.mapUniqueKeys(data));

    /// <summary>
    /// Builds a map from the pairs and merges it over state, so the given keys replace the state's
    /// values and all other keys stay.
    /// </summary>
    internal static object Merge(object state, params object[] kvs) => ((IFn)MergeVar.getRawRoot()).invoke(state, RT.mapUniqueKeys(kvs));

    internal static object Conj(object coll, object x) => ((IFn)ConjVar.getRawRoot()).invoke(coll, x);

    /// <summary>
    /// The other seat of pos's camp.
    /// </summary>
    internal static object PartnerOf(object rules, object pos)
    {
        // Returns the first camp set holding pos, minus pos. With camps [#{0 2} #{1 3}], pos 1
        // gives #{3} and so 3. A pos that is in no camp gives null. Each camp must be an
        // IPersistentSet, or the cast throws.
        for (ISeq s = RT.seq(CampsKey.invoke(rules)); s != null; s = s.next())
        {
            var camp = (IPersistentSet)s.first();
            if (camp.contains(pos)) return RT.first(camp.disjoin(pos));
        }
        return null;
    }

    /// <summary>
    /// A linear scan using Util.equiv, so numbers of different boxed types but equal value match. A
    /// null or empty coll gives false.
    /// </summary>
    internal static bool Contains(object coll, object x)
    {
        for (ISeq s = RT.seq(coll); s != null; s = s.next())
            if (Util.equiv(s.first(), x)) return true;
        return false;
    }

    /// <summary>
    /// The latest move of act in on-turn.
    /// </summary>
    internal static object LastOf(object onTurn, Keyword act)
    {
        // Scans the whole list and keeps overwriting the match, so the last match wins; null when
        // the act never occurs.
        object found = null;
        for (ISeq s = RT.seq(onTurn); s != null; s = s.next())
            if (ActKey.invoke(s.first()) == (object)act) found = s.first();
        return found;
    }

    /// <summary>
    /// Where the tribute paid this hand goes: the biggest card to the first finisher of the last
    /// hand, the other (on a double down) to its second finisher. Payers of equal cards keep their
    /// paying order.
    /// </summary>
    internal static IPersistentVector TributeDirects(object state)
    {
        // The level card and the previous hand's finish orders both come from the rules; the
        // finish orders decide who receives each card.
        object rules = RulesKey.invoke(state);
        object level = LevelCardNumKey.invoke(rules);
        object preFinishOrders = PreFinishOrdersKey.invoke(ProgressKey.invoke(rules));
        var paid = new List<object>();
        // Keeps the :pay-tribute moves in on-turn order; that order is the tie-break further down.
        for (ISeq s = RT.seq(OnTurnKey.invoke(state)); s != null; s = s.next())
            if (ActKey.invoke(s.first()) == (object)PayTributeKey) paid.Add(s.first());
        // A card's point is the :point that cards-strength gives for it as a single at the current
        // level. Point is recomputed on every comparison rather than cached.
        long Point(object move) => RT.longCast(Keyword.intern(null, "point").invoke(((IFn)CardsStrengthVar.getRawRoot()).invoke(Keyword.intern(null, "single"), RT.vector(CardKey.invoke(move)), level)));
        var order = new List<KeyValuePair<int, object>>();
        for (int i = 0; i < paid.Count; i++) order.Add(new KeyValuePair<int, object>(i, paid[i]));
        // Sorts descending by point, then ascending by paying index. List.Sort is not stable, so
        // the index is what keeps equal cards in paying order. Example: seat 1 pays a card of
        // point 14 first, then seat 3 pays one of point 15. The sorted order is seat 3, then seat
        // 1.
        order.Sort((x, y) => Point(y.Value) != Point(x.Value) ? Point(y.Value).CompareTo(Point(x.Value)) : x.Key.CompareTo(y.Key));
        IPersistentVector directs = PersistentVector.EMPTY;
        for (int i = 0; i < order.Count; i++)
        {
            object move = order[i].Value;
            // The i-th card after sorting goes to the seat that finish-order->pos gives for finish
            // place i. In the example, seat 3's card goes to place 0 and seat 1's to place 1.
            object receiver = ((IFn)FinishOrderPosVar.getRawRoot()).invoke(preFinishOrders, (long)i);
            // cons on a vector appends, so the directs keep the sorted order.
            directs = directs.cons(RT.mapUniqueKeys(FromPosKey, PosKey.invoke(move), ToPosKey, receiver, CardKey, CardKey.invoke(move)));
        }
        return directs;
    }
}

/// <summary>
/// An act-available-moves method for an act the player does not choose cards for. Its moves are
/// tagged by wrap-non-interact when the rules list the act as non-interactive.
/// </summary>
public abstract class GdActMoves : AFunction
{
    /// <summary>
    /// Gets the state, the seat and the act keyword, and returns the seat's candidate moves for
    /// that act.
    /// </summary>
    internal abstract object Moves(object state, object pos, object act);

    /// <summary>
    /// robot and matchCards are ignored. Only this five-argument form is overridden, so
    /// act-available-moves must be called with all five arguments to reach these methods.
    /// </summary>
    public override object invoke(object state, object pos, object act, object robot, object matchCards) =>
        ((IFn)GdMoves.WrapNonInteractVar.getRawRoot()).invoke(GdMoves.RulesKey.invoke(state), Moves(state, pos, act));

    public override bool HasArity(int arity) => arity == 5;
}

/// <summary>
/// allow-acts: the acts pos may take now, its entry in :next-acts.
/// </summary>
public class AllowActs : AFunction
{
    /// <summary>
    /// Looks up pos in the :next-acts map; a seat with no entry gives null.
    /// </summary>
    public override object invoke(object state, object pos) => RT.get(GdMoves.NextActsKey.invoke(state), pos);

    public override bool HasArity(int arity) => arity == 2;
}

/// <summary>
/// can-auto-pass?: when following with the rule on, a hand too small to answer the table's
/// combination with the same number of cards or with a bomb can only pass.
/// </summary>
public class CanAutoPass : AFunction
{
    internal static readonly Var CardsVar = RT.var("nornerio.gd.combination", "-cards");

    public override object invoke(object autoPassWhenLack, object tableCombi, object handCards)
    {
        // Answers false when the rule is off or when no combination is on the table, that is, when
        // the seat is leading.
        if (!RT.booleanCast(autoPassWhenLack) || tableCombi == null) return Magic.Constants.False;
        // The count needed is the table combination's card count, capped at 4. A 5-card
        // combination needs 4, so a 3-card hand gives true and a 4-card hand gives false. A pair
        // needs 2, so only a 1-card hand gives true.
        int needed = Math.Min(4, RT.count(((IFn)CardsVar.getRawRoot()).invoke(tableCombi)));
        return RT.count(handCards) < needed ? Magic.Constants.True : Magic.Constants.False;
    }

    public override bool HasArity(int arity) => arity == 3;
}

/// <summary>
/// The dispatch of act-available-moves: the act, its third argument.
/// </summary>
public class ActDispatch : AFunction
{
    /// <summary>
    /// The dispatch value is the act keyword whatever the arity, so methods are registered under
    /// act keywords such as :deal.
    /// </summary>
    public override object invoke(object state, object pos, object act) => act;

    public override object invoke(object state, object pos, object act, object robot) => act;

    public override object invoke(object state, object pos, object act, object robot, object matchCards) => act;

    public override bool HasArity(int arity) => arity >= 3 && arity <= 5;
}

public class DeclareLevelMoves : GdActMoves
{
    static readonly Keyword CurrCampKey = Keyword.intern(null, "curr-camp");
    static readonly Keyword CampsLevelKey = Keyword.intern(null, "camps-level");
    static readonly Keyword DeclareLevelKey = Keyword.intern(null, "declare-level");

    /// <summary>
    /// The level of this hand, the camp playing its level, and every camp's level (all at the
    /// level card on the first hand).
    /// </summary>
    internal override object Moves(object state, object pos, object act)
    {
        object rules = GdMoves.RulesKey.invoke(state);
        object level = GdMoves.LevelCardNumKey.invoke(rules);
        object campsLevel = CampsLevelKey.invoke(GdMoves.ProgressKey.invoke(rules));
        // With no levels in the progress yet, every camp starts at the current level card. With
        // camps [#{0 2} #{1 3}] and level 2, that gives {#{0 2} 2, #{1 3} 2}, keyed by the camp
        // sets themselves.
        if (campsLevel == null)
        {
            IPersistentMap m = PersistentArrayMap.EMPTY;
            for (ISeq s = RT.seq(GdMoves.CampsKey.invoke(rules)); s != null; s = s.next()) m = m.assoc(s.first(), level);
            campsLevel = m;
        }
        // Always exactly one move, carrying :level-card-num, :curr-camp and :camps-level.
        return RT.vector(GdMoves.Move(DeclareLevelKey, pos, GdMoves.LevelCardNumKey, level, CurrCampKey, CurrCampKey.invoke(rules), CampsLevelKey, campsLevel));
    }
}

public class DealMoves : GdActMoves
{
    static readonly Keyword FlopCardKey = Keyword.intern(null, "flop-card");
    static readonly Keyword DealKey = Keyword.intern(null, "deal");

    /// <summary>
    /// The flop card is always read from seat 0's player, whatever pos is asking.
    /// </summary>
    internal override object Moves(object state, object pos, object act) =>
        RT.vector(GdMoves.Move(DealKey, pos, FlopCardKey, FlopCardKey.invoke(GdMoves.Player(state, 0L))));
}

/// <summary>
/// Moves whose only fields are :act and :pos: refusing tribute, declaring the end of the hand.
/// </summary>
public class PlainActMoves : GdActMoves
{
    /// <summary>
    /// Registered for both :refuse-tribute and :declare-end; the dispatch keyword is reused as the
    /// move's :act.
    /// </summary>
    internal override object Moves(object state, object pos, object act) => RT.vector(GdMoves.Move((Keyword)act, pos));
}

/// <summary>
/// One :pay-tribute move for each of the payer's biggest cards.
/// </summary>
public class PayTributeMoves : GdActMoves
{
    internal static readonly Var BiggestHandCardsVar = RT.var("nornerio.gd", "biggest-hand-cards");

    internal override object Moves(object state, object pos, object act)
    {
        IPersistentVector moves = PersistentVector.EMPTY;
        // One move per card that biggest-hand-cards returns, in its order; an empty result gives
        // an empty vector.
        object cards = ((IFn)BiggestHandCardsVar.getRawRoot()).invoke(GdMoves.RulesKey.invoke(state), GdMoves.PlayersKey.invoke(state), pos);
        for (ISeq s = RT.seq(cards); s != null; s = s.next())
            moves = moves.cons(GdMoves.Move(GdMoves.PayTributeKey, pos, GdMoves.CardKey, s.first()));
        return moves;
    }
}

public class DeclareRepayTributeMoves : GdActMoves
{
    /// <summary>
    /// A single move whose :directs come from TributeDirects, so the pairings are fixed at
    /// declaration time and RepayTo reads them back later.
    /// </summary>
    internal override object Moves(object state, object pos, object act) =>
        RT.vector(GdMoves.Move(GdMoves.DeclareRepayTributeKey, pos, GdMoves.DirectsKey, GdMoves.TributeDirects(state)));
}

/// <summary>
/// One :repay-tribute move back to the seat whose tribute pos received, for each card pos may
/// repay with (any card when none is 10 or lower).
/// </summary>
public class RepayTributeMoves : GdActMoves
{
    internal static readonly Var CanBeRepayCardsVar = RT.var("nornerio.gd", "can-be-repay-cards");

    internal static object RepayTo(object state, object pos)
    {
        // Uses the latest :declare-repay-tribute in on-turn, finds the direct whose :to-pos equals
        // pos, and returns that direct's :from-pos. A seat that received nothing, or a turn with
        // no such declaration, gives null.
        object declare = GdMoves.LastOf(GdMoves.OnTurnKey.invoke(state), GdMoves.DeclareRepayTributeKey);
        for (ISeq s = RT.seq(GdMoves.DirectsKey.invoke(declare)); s != null; s = s.next())
            if (Util.equiv(GdMoves.ToPosKey.invoke(s.first()), pos)) return GdMoves.FromPosKey.invoke(s.first());
        return null;
    }

    internal static object RepayCards(object state, object pos)
    {
        object cards = ((IFn)CanBeRepayCardsVar.getRawRoot()).invoke(GdMoves.RulesKey.invoke(state), GdMoves.PlayersKey.invoke(state), pos);
        // When can-be-repay-cards is empty or null, the whole hand is offered instead.
        return RT.seq(cards) != null ? cards : GdMoves.Hand(state, pos);
    }

    internal override object Moves(object state, object pos, object act)
    {
        // toPos may be null, and each move still carries it as :to-pos.
        object toPos = RepayTo(state, pos);
        IPersistentVector moves = PersistentVector.EMPTY;
        for (ISeq s = RT.seq(RepayCards(state, pos)); s != null; s = s.next())
            moves = moves.cons(GdMoves.Move(GdMoves.RepayTributeKey, pos, GdMoves.ToPosKey, toPos, GdMoves.CardKey, s.first()));
        return moves;
    }
}

/// <summary>
/// The hint of the cards left after the seat's latest play (a pass included).
/// </summary>
public class HintCardsCountMoves : GdActMoves
{
    static readonly Keyword HintCardsCountKey = Keyword.intern(null, "hint-cards-count");
    static readonly Keyword HintCountKey = Keyword.intern(null, "hint-count");
    internal static readonly Var HintCardsCountVar = RT.var("nornerio.gd.core", "hint-cards-count");
    internal static readonly Var TurnLastPlayVar = RT.var("nornerio.gd.core", "turn-last-play");

    internal override object Moves(object state, object pos, object act)
    {
        object played = null;
        // Keeps the :cards of the last :play by pos in on-turn. played stays null if pos has not
        // played this turn.
        for (ISeq s = RT.seq(GdMoves.OnTurnKey.invoke(state)); s != null; s = s.next())
            if (GdMoves.ActKey.invoke(s.first()) == (object)GdMoves.PlayKey && Util.equiv(GdMoves.PosKey.invoke(s.first()), pos)) played = GdMoves.CardsKey.invoke(s.first());
        object hint = ((IFn)HintCardsCountVar.getRawRoot()).invoke(played, GdMoves.Hand(state, pos), HintCountKey.invoke(GdMoves.RulesKey.invoke(state)));
        // Merges the map that hint-cards-count returns over the move, so any of its keys, :act and
        // :pos included, replace the move's own. A null hint leaves the move unchanged.
        return RT.vector(((IFn)GdMoves.MergeVar.getRawRoot()).invoke(GdMoves.Move(HintCardsCountKey, pos), hint));
    }
}

/// <summary>
/// The finish place to announce: that of the seat whose play just emptied its hand, or, after
/// such an announcement, the last place of the one seat left.
/// </summary>
public class HintFinishOrderMoves : GdActMoves
{
    static readonly Keyword HintFinishOrderKey = Keyword.intern(null, "hint-finish-order");
    static readonly Keyword TargetPosKey = Keyword.intern(null, "target-pos");
    static readonly Keyword FinishOrderKey = Keyword.intern(null, "finish-order");
    internal static readonly Var DownUnfinishedPosVar = RT.var("nornerio.gd.core", "down-unfinished-pos");
    internal static readonly Var NextFinishOrderVar = RT.var("nornerio.gd.core", "next-finish-order");

    internal override object Moves(object state, object pos, object act)
    {
        // The branch depends only on the last move in on-turn. An empty on-turn gives null, which
        // falls into the else branch with a null :target-pos.
        object last = ((IFn)RT.var("clojure.core", "last").getRawRoot()).invoke(GdMoves.OnTurnKey.invoke(state));
        object target, order;
        // After a play, the target is the seat that played and the order is its player's recorded
        // :finish-order.
        if (GdMoves.ActKey.invoke(last) == (object)GdMoves.PlayKey)
        {
            target = GdMoves.PosKey.invoke(last);
            order = FinishOrderKey.invoke(GdMoves.Player(state, target));
        }
        else
        {
            // Otherwise the last move's :target-pos feeds down-unfinished-pos, and
            // next-finish-order is read from all the players.
            target = ((IFn)DownUnfinishedPosVar.getRawRoot()).invoke(GdMoves.PlayersKey.invoke(state), TargetPosKey.invoke(last));
            order = ((IFn)NextFinishOrderVar.getRawRoot()).invoke(GdMoves.PlayersKey.invoke(state));
        }
        return RT.vector(GdMoves.Move(HintFinishOrderKey, pos, TargetPosKey, target, FinishOrderKey, order));
    }
}

/// <summary>
/// The take-over: the partner of the finished seat that won the trick leads next.
/// </summary>
public class DeclareTakeOverMoves : GdActMoves
{
    static readonly Keyword DeclareTakeOverKey = Keyword.intern(null, "declare-take-over");
    static readonly Keyword TurnPosKey = Keyword.intern(null, "turn-pos");

    internal override object Moves(object state, object pos, object act)
    {
        // The winner is the :pos of turn-last-play on on-turn; when that result is null, the
        // winner and so :turn-pos are null too.
        object winner = GdMoves.PosKey.invoke(((IFn)HintCardsCountMoves.TurnLastPlayVar.getRawRoot()).invoke(GdMoves.OnTurnKey.invoke(state)));
        return RT.vector(GdMoves.Move(DeclareTakeOverKey, pos, TurnPosKey, GdMoves.PartnerOf(GdMoves.RulesKey.invoke(state), winner)));
    }
}

/// <summary>
/// A finished seat looks at its partner's hand.
/// </summary>
public class LookPartnerCardsMoves : GdActMoves
{
    static readonly Keyword LookPartnerCardsKey = Keyword.intern(null, "look-partner-cards");
    static readonly Keyword PartnerPosKey = Keyword.intern(null, "partner-pos");

    internal override object Moves(object state, object pos, object act)
    {
        // The partner comes from the camps in the rules; a seat in no camp gets a null partner and
        // a null hand.
        object partner = GdMoves.PartnerOf(GdMoves.RulesKey.invoke(state), pos);
        return RT.vector(GdMoves.Move(LookPartnerCardsKey, pos, PartnerPosKey, partner, GdMoves.CardsKey, GdMoves.Hand(state, partner)));
    }
}

public class ShowHandCardsMoves : GdActMoves
{
    static readonly Keyword ShowHandCardsKey = Keyword.intern(null, "show-hand-cards");

    /// <summary>
    /// The move carries the seat's own hand as :cards.
    /// </summary>
    internal override object Moves(object state, object pos, object act) =>
        RT.vector(GdMoves.Move(ShowHandCardsKey, pos, GdMoves.CardsKey, GdMoves.Hand(state, pos)));
}

namespace a
{
    internal static class GdVars
    {
        /// <summary>
        /// Binds a nornerio.gd var and replaces its metadata with one arglist plus the doc.
        /// Def("allow-acts", f, doc, "state", "pos") sets :arglists to ([state pos]).
        /// </summary>
        internal static void Def(string name, object root, string doc, params string[] args)
        {
            var syms = new object[args.Length];
            for (int i = 0; i < args.Length; i++) syms[i] = Symbol.intern(null, args[i]);
            Var v = RT.var("nornerio.gd", name);
            v.bindRoot(root);
            v.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "arglists"), PersistentList.create(new object[] { RT.vector(syms) }), Keyword.intern(null, "doc"), doc));
        }

        /// <summary>
        /// Casts the var's root to MultiFn, so this throws unless gd_expr_21 has run. A second
        /// registration for the same keyword replaces the first.
        /// </summary>
        internal static void ActMoves(string act, IFn method) =>
            ((MultiFn)RT.var("nornerio.gd", "act-available-moves").getRawRoot()).addMethod(Keyword.intern(null, act), method);

        internal static void Advance(string act, IFn method) =>
            ((MultiFn)RT.var("nornerio.gd", "advance").getRawRoot()).addMethod(Keyword.intern(null, act), method);
    }

    public static class gd_expr_18
    {
        public static void eval() => GdVars.Def("setup", new GameStateBuilder(), "建立一局的初始状态：扩展规则、洗牌做牌、发牌、理牌、翻牌，下一步由管理位宣告级牌", "rules");
    }

    public static class gd_expr_19
    {
        public static void eval() => GdVars.Def("allow-acts", new AllowActs(), "指定位置当前允许的动作", "state", "pos");
    }

    public static class gd_expr_20
    {
        public static void eval() => GdVars.Def("can-auto-pass?", new CanAutoPass(), "跟牌时手牌张数不够压牌（也不够炸弹）时可以自动不要", "auto-pass-when-lack?", "table-combi", "hand-cards");
    }

    public static class gd_expr_21
    {
        public static void eval()
        {
            Var v = RT.var("nornerio.gd", "act-available-moves");
            // Creates the multimethod only when the var does not already hold one, so evaluating
            // this again keeps the methods already registered.
            if (!(v.hasRoot() && v.deref() is MultiFn))
            {
                // Dispatches through ActDispatch, uses :default as the default dispatch value, and
                // resolves through the global hierarchy.
                v.bindRoot(new MultiFn("act-available-moves", new ActDispatch(), Keyword.intern(null, "default"), (IRef)RT.var("clojure.core", "global-hierarchy")));
                v.setMeta(RT.mapUniqueKeys(Keyword.intern(null, "doc"), "指定位置某个动作可能的moves"));
            }
        }
    }

    public static class gd_expr_22
    {
        public static void eval() => GdVars.ActMoves("declare-level", new DeclareLevelMoves());
    }

    public static class gd_expr_23
    {
        public static void eval() => GdVars.ActMoves("deal", new DealMoves());
    }

    public static class gd_expr_24
    {
        public static void eval() => GdVars.ActMoves("refuse-tribute", new PlainActMoves());
    }

    public static class gd_expr_25
    {
        public static void eval() => GdVars.ActMoves("pay-tribute", new PayTributeMoves());
    }

    public static class gd_expr_26
    {
        public static void eval() => GdVars.ActMoves("declare-repay-tribute", new DeclareRepayTributeMoves());
    }

    public static class gd_expr_27
    {
        public static void eval() => GdVars.ActMoves("repay-tribute", new RepayTributeMoves());
    }

    public static class gd_expr_28
    {
        public static void eval() => GdVars.ActMoves("hint-cards-count", new HintCardsCountMoves());
    }

    public static class gd_expr_31
    {
        public static void eval() => GdVars.ActMoves("play", new nornerio.gd.PlayMovesDispatcher());
    }

    public static class gd_expr_32
    {
        public static void eval() => GdVars.ActMoves("hint-finish-order", new HintFinishOrderMoves());
    }

    public static class gd_expr_33
    {
        public static void eval() => GdVars.ActMoves("declare-take-over", new DeclareTakeOverMoves());
    }

    public static class gd_expr_34
    {
        public static void eval() => GdVars.ActMoves("look-partner-cards", new LookPartnerCardsMoves());
    }

    public static class gd_expr_35
    {
        public static void eval() => GdVars.ActMoves("show-hand-cards", new ShowHandCardsMoves());
    }

    public static class gd_expr_36
    {
        /// <summary>
        /// Same class as refuse-tribute: the move holds only :act and :pos.
        /// </summary>
        public static void eval() => GdVars.ActMoves("declare-end", new PlainActMoves());
    }
}
