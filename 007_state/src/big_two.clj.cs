using System.Collections.Generic;
using clojure.lang;
using norsavel.big_two.state;

/// <summary>
/// Namespace norsavel.big-two: the Big Two rules engine. Each fn takes a BTGameState first. A move
/// is {:pos :cards}, a play the cards of a move; a pass has no cards.
/// </summary>
public static class BigTwoInitializer
{
    public static void Initialize()
    {
        global::a.big_two_expr_0.eval();
        global::a.big_two_expr_1.eval();
        global::a.big_two_expr_2.eval();
    }
}

/// <summary>
/// Keys and vars the norsavel.big-two fns share.
/// </summary>
static class BigTwo
{
    internal static readonly Keyword Pos = Keyword.intern(null, "pos"), Cards = Keyword.intern(null, "cards"), Combi = Keyword.intern(null, "combi"),
        Id = Keyword.intern(null, "id"), Num = Keyword.intern(null, "num"), Suit = Keyword.intern(null, "suit"), Rules = Keyword.intern(null, "rules"),
        TypesDef = Keyword.intern(null, "types-def"), NextPos = Keyword.intern(null, "next-pos"), GameOver = Keyword.intern(null, "game-over?"),
        Players = Keyword.intern(null, "players"), Final = Keyword.intern(null, "final"), Remain = Keyword.intern(null, "remain"),
        PenaltyCard = Keyword.intern(null, "penalty-card"), PenaltySingle = Keyword.intern(null, "penalty-single"),
        BeatEachOther = Keyword.intern(null, "beat-each-other"), Penalty = Keyword.intern(null, "penalty"), WinOrder = Keyword.intern(null, "win-order"),
        RoundRole = Keyword.intern(null, "round-role"), Winner = Keyword.intern(null, "winner"), Loser = Keyword.intern(null, "loser"),
        Act = Keyword.intern(null, "act"), Play = Keyword.intern(null, "play");

    internal static object Call(string ns, string name, params object[] args) => ((IFn)RT.var(ns, name).getRawRoot()).applyTo(RT.seq(args));

    internal static object State(string name, params object[] args) => Call("norsavel.big-two.state", name, args);

    internal static object Hand(object s, object pos) => State("-hand-of", s, pos);

    internal static object Move(object pos, object cards) => RT.mapUniqueKeys(Pos, pos, Cards, cards);
}

/// <summary>
/// (setup rules): a hand dealt by the rules (merged over default-rules): the :deck (a 52-card deck
/// by default), shuffled when :shuffle?, dealt one card at a time to :nb-players seats. The seat
/// :start-pos moves first when the rules name one, else the holder of :start-card.
/// </summary>
public class BigTwoSetup : AFunction
{
    internal static Keyword DeckKey = Keyword.intern(null, "deck"), ShuffleKey = Keyword.intern(null, "shuffle?"),
        NbPlayersKey = Keyword.intern(null, "nb-players"), StartCardKey = Keyword.intern(null, "start-card"),
        StartPosKey = Keyword.intern(null, "start-pos");

    public override object invoke(object rules)
    {
        rules = BigTwo.Call("clojure.core", "merge", RT.var("norsavel.big-two", "default-rules").getRawRoot(), rules);
        object deck = RT.get(rules, DeckKey);
        if (deck == null)
        {
            IPersistentVector full = PersistentVector.EMPTY;
            for (ISeq s = RT.seq(BigTwo.Call("norsavel.poker-utils.card", "all-decks", 1L)); s != null; s = s.next())
                if (((Keyword)RT.get(s.first(), BigTwo.Suit)).Name != "j") full = full.cons(s.first());
            deck = full;
        }
        if (RT.booleanCast(RT.get(rules, ShuffleKey))) deck = BigTwo.Call("clojure.core", "shuffle", deck);
        int n = RT.intCast(RT.get(rules, NbPlayersKey));
        var hands = new List<object>[n];
        for (int i = 0; i < n; i++) hands[i] = new List<object>();
        int k = 0;
        for (ISeq s = RT.seq(deck); s != null; s = s.next()) hands[k++ % n].Add(s.first());
        IPersistentVector players = PersistentVector.EMPTY;
        long nextPos = 0;
        object startId = RT.get(RT.get(rules, StartCardKey), BigTwo.Id);
        for (int i = 0; i < n; i++)
        {
            foreach (object card in hands[i]) if (startId != null && Util.equiv(startId, RT.get(card, BigTwo.Id))) nextPos = i;
            object cards = BigTwo.Call("clojure.core", "vec", BigTwo.Call("norsavel.big-two.combination.rank", "sort-cards", PersistentVector.create(hands[i])));
            players = players.cons(RT.mapUniqueKeys(BigTwo.Combi, BigTwo.Call("norsavel.big-two.combination", "->BTCombination", RT.get(rules, BigTwo.TypesDef), cards)));
        }
        if (RT.get(rules, StartPosKey) != null) nextPos = RT.longCast(RT.get(rules, StartPosKey));
        return BigTwo.State("->BTGameState", players, PersistentList.EMPTY, PersistentList.EMPTY, nextPos, 0L, false, rules);
    }

    public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// (advance s move): the state after move; a move breaking the rules throws ex-info with the
/// -break-rules? map (its :reason) as data.
/// </summary>
public class BigTwoAdvance : AFunction
{
    public override object invoke(object s, object move)
    {
        object broken = BigTwo.State("-break-rules?", s, move);
        if (broken != null) throw (System.Exception)BigTwo.Call("clojure.core", "ex-info", "The move breaks the rules", broken);
        return BigTwo.State("-update", s, move);
    }

    public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// (possible-plays s pos): the plays pos may make, from the weakest; the pass ([]) last when allowed.
/// Only the seat to move has plays.
/// </summary>
public class BigTwoPossiblePlays : AFunction
{
    public override object invoke(object s, object pos)
    {
        IPersistentVector plays = PersistentVector.EMPTY;
        var state = (BTGameState)s;
        if (RT.booleanCast(state.GameOver) || !Util.equiv(pos, state.NextPos)) return plays;
        object combis = BigTwo.Call("norsavel.big-two.combination", "possible-plays", BigTwo.Hand(s, pos), BigTwo.State("-on-table", s));
        for (ISeq c = RT.seq(combis); c != null; c = c.next())
        {
            object cards = RT.get(c.first(), BigTwo.Cards);
            if (BigTwo.State("-break-rules?", s, BigTwo.Move(pos, cards)) == null) plays = plays.cons(cards);
        }
        return BigTwo.State("-break-rules?", s, BigTwo.Move(pos, PersistentVector.EMPTY)) == null ? plays.cons(PersistentVector.EMPTY) : plays;
    }

    public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// (moves-from s plays): the moves of the seat to move making plays.
/// </summary>
public class BigTwoMovesFrom : AFunction
{
    public override object invoke(object s, object plays)
    {
        IPersistentVector moves = PersistentVector.EMPTY;
        for (ISeq p = RT.seq(plays); p != null; p = p.next()) moves = moves.cons(BigTwo.Move(((BTGameState)s).NextPos, p.first()));
        return moves;
    }

    public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// (plays-from s moves): the cards of moves.
/// </summary>
public class BigTwoPlaysFrom : AFunction
{
    public override object invoke(object s, object moves) => BigTwo.Call("clojure.core", "mapv", BigTwo.Cards, moves);
    public override bool HasArity(int n) => n == 2;
}

public class BigTwoPossibleMoves : AFunction
{
    public override object invoke(object s, object pos) => BigTwo.Call("norsavel.big-two", "moves-from", s, BigTwo.Call("norsavel.big-two", "possible-plays", s, pos));
    public override bool HasArity(int n) => n == 2;
}

public class BigTwoOnTurnMoves : AFunction
{
    public override object invoke(object s) => BigTwo.Call("norsavel.big-two", "possible-moves", s, ((BTGameState)s).NextPos);
    public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// (robot-play s pos plays): a robot's choice among plays (all of pos's possible plays when nil):
/// the play of the most cards, the weakest among those; a pass when nothing else is left.
/// </summary>
public class BigTwoRobotPlay : AFunction
{
    public override object invoke(object s, object pos, object plays)
    {
        plays ??= BigTwo.Call("norsavel.big-two", "possible-plays", s, pos);
        object best = PersistentVector.EMPTY;
        for (ISeq p = RT.seq(plays); p != null; p = p.next())
            if (RT.count(p.first()) > RT.count(best)) best = p.first();
        return best;
    }

    public override bool HasArity(int n) => n == 3;
}

/// <summary>
/// (robot-move s pos moves): the move of robot-play among the plays of moves.
/// </summary>
public class BigTwoRobotMove : AFunction
{
    public override object invoke(object s, object pos, object moves) =>
        BigTwo.Move(pos, BigTwo.Call("norsavel.big-two", "robot-play", s, pos, moves == null ? null : BigTwo.Call("norsavel.big-two", "plays-from", s, moves)));

    public override bool HasArity(int n) => n == 3;
}

/// <summary>
/// (order-by-strength s cards): the cards from the weakest to the strongest.
/// </summary>
public class BigTwoOrderByStrength : AFunction
{
    public override object invoke(object s, object cards) => BigTwo.Call("clojure.core", "vec", BigTwo.Call("norsavel.big-two.combination.rank", "sort-cards", cards));
    public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// (combi-type s cards): the combination type the cards make under the rules, nil for none.
/// </summary>
public class BigTwoCombiType : AFunction
{
    public override object invoke(object s, object cards) =>
        BigTwo.Call("norsavel.big-two.combination", "-type", BigTwo.Call("norsavel.big-two.combination", "->BTCombination", RT.get(((BTGameState)s).rules, BigTwo.TypesDef), cards));

    public override bool HasArity(int n) => n == 2;
}

public class BigTwoHandOf : AFunction
{
    public override object invoke(object s, object pos) => BigTwo.Hand(s, pos);
    public override bool HasArity(int n) => n == 2;
}

public class BigTwoCards : AFunction
{
    public override object invoke(object s, object pos) => RT.get(BigTwo.Hand(s, pos), BigTwo.Cards);
    public override bool HasArity(int n) => n == 2;
}

/// <summary>
/// A fn of one state reading one part of it: on-table, on-turn, next-pos, player-count, game-over?.
/// </summary>
public class BigTwoStatePart : AFunction
{
    internal string Part;

    public override object invoke(object s) => Part switch
    {
        "on-table" => BigTwo.State("-on-table", s),
        "on-turn" => BigTwo.State("-on-turn", s),
        "player-count" => BigTwo.State("-player-count", s),
        "next-pos" => ((BTGameState)s).NextPos,
        _ => RT.booleanCast(((BTGameState)s).GameOver),
    };

    public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// (next-act s): {:pos :act :play} for the seat to move, nil once the hand has ended.
/// </summary>
public class BigTwoNextAct : AFunction
{
    public override object invoke(object s) => RT.booleanCast(((BTGameState)s).GameOver) ? null : RT.mapUniqueKeys(BigTwo.Pos, ((BTGameState)s).NextPos, BigTwo.Act, BigTwo.Play);
    public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// (score s): per seat, the cards left (:remain), the penalty (:penalty) and the points (:final),
/// which stay 0 until the hand ends. A loser's penalty is :remain points per card left (:penalty-single
/// for a single card left, when given), times :penalty-card for each 2 left. Each loser pays the
/// winner; with :beat-each-other every two players settle the difference of their penalties.
/// </summary>
public class BigTwoScore : AFunction
{
    static long Penalty(object rules, object cards)
    {
        int left = RT.count(cards);
        if (left == 0) return 0;
        object single = RT.get(rules, BigTwo.PenaltySingle);
        long p = left == 1 && single != null ? RT.longCast(single) : left * RT.longCast(RT.get(rules, BigTwo.Remain));
        for (ISeq s = RT.seq(cards); s != null; s = s.next())
            if (((Keyword)RT.get(s.first(), BigTwo.Num)).Name == "2") p *= RT.longCast(RT.get(rules, BigTwo.PenaltyCard));
        return p;
    }

    public override object invoke(object s)
    {
        var state = (BTGameState)s;
        int n = RT.count(state.players);
        var penalty = new long[n];
        long total = 0;
        IPersistentVector remain = PersistentVector.EMPTY, penalties = PersistentVector.EMPTY, final = PersistentVector.EMPTY;
        for (int i = 0; i < n; i++)
        {
            object cards = RT.get(BigTwo.Hand(s, (long)i), BigTwo.Cards);
            penalty[i] = Penalty(state.rules, cards);
            total += penalty[i];
            remain = remain.cons((long)RT.count(cards));
            penalties = penalties.cons(penalty[i]);
        }
        bool ended = RT.booleanCast(state.GameOver), each = RT.booleanCast(RT.get(state.rules, BigTwo.BeatEachOther));
        for (int i = 0; i < n; i++)
            final = final.cons(!ended ? 0L : each ? total - n * penalty[i] : penalty[i] == 0 ? total : -penalty[i]);
        return RT.mapUniqueKeys(BigTwo.Remain, remain, BigTwo.Penalty, penalties, BigTwo.Final, final);
    }

    public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// (summary s): {:players [...]}, per seat {:pos :remain :win-order :round-role}; the win order
/// counts the seats with fewer cards left, the winner (no cards left) is :winner, the others :loser.
/// </summary>
public class BigTwoSummary : AFunction
{
    public override object invoke(object s)
    {
        object remain = RT.get(BigTwo.Call("norsavel.big-two", "score", s), BigTwo.Remain);
        IPersistentVector players = PersistentVector.EMPTY;
        for (int i = 0; i < RT.count(remain); i++)
        {
            long order = 0;
            for (int j = 0; j < RT.count(remain); j++)
                if (RT.longCast(RT.nth(remain, j)) < RT.longCast(RT.nth(remain, i))) order++;
            players = players.cons(RT.mapUniqueKeys(BigTwo.Pos, (long)i, BigTwo.Remain, RT.nth(remain, i), BigTwo.WinOrder, order,
                BigTwo.RoundRole, RT.longCast(RT.nth(remain, i)) == 0 ? BigTwo.Winner : BigTwo.Loser));
        }
        return RT.mapUniqueKeys(BigTwo.Players, players);
    }

    public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// (winner s): the seats that have won, [] until the hand ends.
/// </summary>
public class BigTwoWinner : AFunction
{
    public override object invoke(object s)
    {
        IPersistentVector winners = PersistentVector.EMPTY;
        if (!RT.booleanCast(((BTGameState)s).GameOver)) return winners;
        for (long i = 0; i < RT.count(((BTGameState)s).players); i++)
            if (RT.count(RT.get(BigTwo.Hand(s, i), BigTwo.Cards)) == 0) winners = winners.cons(i);
        return winners;
    }

    public override bool HasArity(int n) => n == 1;
}

/// <summary>
/// (hide-others-hand-cards s pos): the state as pos may see it, the other hands' cards unknown.
/// </summary>
public class BigTwoHideOthersHandCards : AFunction
{
    public override object invoke(object s, object pos)
    {
        var state = (BTGameState)s;
        object players = state.players;
        for (long i = 0; i < RT.count(state.players); i++)
        {
            if (Util.equiv(i, pos)) continue;
            object hand = BigTwo.Hand(s, i);
            object hidden = BigTwo.Call("clojure.core", "mapv", RT.var("norsavel.poker-utils.card", "unknown-card").getRawRoot(), RT.get(hand, BigTwo.Cards));
            players = RT.assoc(players, i, RT.assoc(RT.get(players, i), BigTwo.Combi, RT.assoc(hand, BigTwo.Cards, hidden)));
        }
        return RT.assoc(s, BigTwo.Players, players);
    }

    public override bool HasArity(int n) => n == 2;
}

namespace a
{
    public static class big_two_expr_0
    {
        public static void eval()
        {
            ((IFn)RT.var("clojure.core", "in-ns").getRawRoot()).invoke(Symbol.intern(null, "norsavel.big-two"));
            ((IFn)RT.var("clojure.core", "refer").getRawRoot()).invoke(Symbol.intern(null, "clojure.core"));
            ((IFn)RT.var("clojure.core", "require").getRawRoot()).invoke(Symbol.intern(null, "norsavel.poker-utils.card"), Symbol.intern(null, "norsavel.big-two.combination"),
                Symbol.intern(null, "norsavel.big-two.combination.type"), Symbol.intern(null, "norsavel.big-two.combination.rank"), Symbol.intern(null, "norsavel.big-two.state"));
        }
    }

    /// <summary>
    /// (def default-rules ...): 4 players, a shuffled 52-card deck, d3 starts; a loser pays 1 point
    /// a card left, doubled for each 2 left.
    /// </summary>
    public static class big_two_expr_1
    {
        public static void eval()
        {
            Keyword K(string name) => Keyword.intern(null, name);
            RT.var("norsavel.big-two", "default-rules").bindRoot(RT.mapUniqueKeys(
                K("nb-players"), 4L, K("shuffle?"), true,
                K("start-card"), ((IFn)RT.var("norsavel.poker-utils.card", "card").getRawRoot()).invoke("d3"),
                K("types-def"), RT.var("norsavel.big-two.combination.type", "default-types-def").getRawRoot(),
                K("remain"), 1L, K("penalty-card"), 2L, K("penalty-single"), null, K("beat-each-other"), false));
        }
    }

    public static class big_two_expr_2
    {
        static void Def(string name, object f) => RT.var("norsavel.big-two", name).bindRoot(f);

        public static void eval()
        {
            Def("setup", new BigTwoSetup());
            Def("advance", new BigTwoAdvance());
            Def("possible-plays", new BigTwoPossiblePlays());
            Def("moves-from", new BigTwoMovesFrom());
            Def("plays-from", new BigTwoPlaysFrom());
            Def("possible-moves", new BigTwoPossibleMoves());
            Def("on-turn-moves", new BigTwoOnTurnMoves());
            Def("robot-play", new BigTwoRobotPlay());
            Def("robot-move", new BigTwoRobotMove());
            Def("order-by-strength", new BigTwoOrderByStrength());
            Def("combi-type", new BigTwoCombiType());
            Def("hand-of", new BigTwoHandOf());
            Def("cards", new BigTwoCards());
            Def("on-table", new BigTwoStatePart { Part = "on-table" });
            Def("on-turn", new BigTwoStatePart { Part = "on-turn" });
            Def("next-pos", new BigTwoStatePart { Part = "next-pos" });
            Def("player-count", new BigTwoStatePart { Part = "player-count" });
            Def("game-over?", new BigTwoStatePart { Part = "game-over?" });
            Def("next-act", new BigTwoNextAct());
            Def("score", new BigTwoScore());
            Def("summary", new BigTwoSummary());
            Def("winner", new BigTwoWinner());
            Def("hide-others-hand-cards", new BigTwoHideOthersHandCards());
        }
    }
}
