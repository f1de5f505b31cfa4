/*
 * Works out which position acts next, and with which act, as the turns of a card game move
 * forward. The functions are bound into Clojure vars, plus one branch of a multimethod. Each class
 * interns its keywords and resolves its vars once, in a static constructor, but reads each var's
 * root again on every invoke, so a callee only needs to be bound before the first call.
 * NextPlayActsFunction produces the shared result shape, a one-entry map from a position to a
 * vector of act keywords. The after-play and after-hint functions both delegate to it through its
 * var, and the tribute refusal writes the same shape into :next-acts. OnTableCombiFunction
 * separately finds the latest non-empty play in :on-turn and turns its cards into a combination.
 */
using clojure.lang;

/// <summary>
/// Multimethod branch for a :refuse-tribute move, called with state and move; it records the move
/// as the only :on-turn entry and gives the next play to the first finisher's position.
/// </summary>
public class RefuseTributeFunction : AFunction
{
	// static fields
	internal static Keyword PreFinishOrdersKey;
	internal static Keyword OnTurnKey;
	internal static Keyword RulesKey;
	internal static Keyword NextActsKey;
	internal static Keyword PlayKey;
	internal static Keyword ProgressKey;
	internal static Var VerifyActVar;
	internal static Var FirstFinishPosVar;
	internal static Var GetInVar;
	internal static Var MergeVar;
	/// <summary>
	/// RT.var finds or creates each var, so this runs even when a var is not bound yet; the root is
	/// read later through getRawRoot at call time, which also skips any thread-local binding.
	/// </summary>
	static RefuseTributeFunction()
	{
		PreFinishOrdersKey = Keyword.intern((string)null, "pre-finish-orders");
		OnTurnKey = Keyword.intern((string)null, "on-turn");
		RulesKey = Keyword.intern((string)null, "rules");
		NextActsKey = Keyword.intern((string)null, "next-acts");
		PlayKey = Keyword.intern((string)null, "play");
		ProgressKey = Keyword.intern((string)null, "progress");
		VerifyActVar = RT.var("nornerio.gd", "verify-act");
		FirstFinishPosVar = RT.var("nornerio.gd.core", "first-finish-pos");
		GetInVar = RT.var("clojure.core", "get-in");
		MergeVar = RT.var("clojure.core", "merge");
	}
	// constructors
	public RefuseTributeFunction() : base()
	{
	}
	// methods
	public override object invoke(object state, object move)
	{
		((IFn)((Var)VerifyActVar).getRawRoot()).invoke(state, move);
		// verify-act runs first and its return value is discarded. merge then replaces :on-turn
		// with a one-element vector holding the move, dropping earlier entries, and replaces
		// :next-acts with a single entry. The key is first-finish-pos applied to the state's
		// [:rules :progress :pre-finish-orders], where get-in gives nil if a step is missing, and
		// the value is [:play]. All other keys of state keep their values.
		return ((IFn)((Var)MergeVar).getRawRoot()).invoke(state, RT.mapUniqueKeys(OnTurnKey, RT.vector(move), NextActsKey, RT.mapUniqueKeys(((IFn)((Var)FirstFinishPosVar).getRawRoot()).invoke(((IFn)((Var)GetInVar).getRawRoot()).invoke(state, RT.vector(RulesKey, ProgressKey, PreFinishOrdersKey))), RT.vector(PlayKey))));
	}
	public override bool HasArity(int i)
	{
		// Only the two-argument call that invoke overrides is reported as supported.
		if (i != 2)
		{
			return false;
		}
		return true;
	}
}
namespace a
{
	/// <summary>
	/// Registers a new RefuseTributeFunction on the advance multimethod for dispatch value
	/// :refuse-tribute; the cast to MultiFn throws unless advance's root already holds a
	/// multimethod when eval runs.
	/// </summary>
	public static class gd_expr_60
	{
		public static void eval()
		{
			((MultiFn)(RT.var("nornerio.gd", "advance").getRawRoot())).addMethod(Keyword.intern((string)null, "refuse-tribute"), new RefuseTributeFunction());
		}
	}
	public static class gd_expr_61
	{
		public static void eval()
		{
		}
	}
}
/// <summary>
/// Predicate handed to filter by OnTableCombiFunction: an :on-turn entry counts only when its :act
/// equals :play and its :cards is non-empty.
/// </summary>
public class PlayCardsSelector : AFunction
{
	// static fields
	internal static Keyword ActKey;
	internal static Keyword CardsKey;
	internal static Keyword PlayKey;
	internal static Var NotEmptyVar;
	internal static Var EqualsVar;
	static PlayCardsSelector()
	{
		ActKey = Keyword.intern((string)null, "act");
		CardsKey = Keyword.intern((string)null, "cards");
		PlayKey = Keyword.intern((string)null, "play");
		NotEmptyVar = RT.var("clojure.core", "not-empty");
		EqualsVar = RT.var("clojure.core", "=");
	}
	// constructors
	public PlayCardsSelector() : base()
	{
	}
	// methods
	public override object invoke(object entry)
	{
		object isPlay = ((IFn)((Var)EqualsVar).getRawRoot()).invoke(PlayKey, ((IFn)ActKey).invoke(entry));
		// When truthy, the result is the cards collection itself, not true. For example, {:act
		// :pass} gives false from =, and {:act :play :cards []} gives nil from not-empty; filter
		// treats both as rejected.
		return RT.booleanCast(isPlay) ? ((IFn)((Var)NotEmptyVar).getRawRoot()).invoke(((IFn)CardsKey).invoke(entry)) : isPlay;
	}
	public override bool HasArity(int i)
	{
		// Only one-argument calls, matching how filter calls it.
		if (i != 1)
		{
			return false;
		}
		return true;
	}
}
public class OnTableCombiFunction : AFunction
{
	// static fields
	internal static Keyword OnTurnKey;
	internal static Keyword ReplaceKey;
	internal static Keyword ActKey;
	internal static Keyword RulesKey;
	internal static Keyword CardsKey;
	internal static Keyword LegalCombiTypesKey;
	internal static Keyword PlayKey;
	internal static Var NotEmptyVar;
	internal static Var SeqVar;
	internal static Var EqualsVar;
	internal static Var FilterVar;
	internal static Var IsSeqVar;
	internal static Var FirstVar;
	internal static Var CardsToCombisVar;
	internal static Var LastVar;
	static OnTableCombiFunction()
	{
		OnTurnKey = Keyword.intern((string)null, "on-turn");
		ReplaceKey = Keyword.intern((string)null, "replace");
		ActKey = Keyword.intern((string)null, "act");
		RulesKey = Keyword.intern((string)null, "rules");
		CardsKey = Keyword.intern((string)null, "cards");
		LegalCombiTypesKey = Keyword.intern((string)null, "legal-combi-types");
		PlayKey = Keyword.intern((string)null, "play");
		NotEmptyVar = RT.var("clojure.core", "not-empty");
		SeqVar = RT.var("clojure.core", "seq");
		EqualsVar = RT.var("clojure.core", "=");
		FilterVar = RT.var("clojure.core", "filter");
		IsSeqVar = RT.var("clojure.core", "seq?");
		FirstVar = RT.var("clojure.core", "first");
		CardsToCombisVar = RT.var("nornerio.gd.combination", "cards->combis");
		LastVar = RT.var("clojure.core", "last");
	}
	// constructors
	public OnTableCombiFunction() : base()
	{
	}
	// methods
	public override object invoke(object stateArg)
	{
		object state = stateArg;
		object stateIsSeq = ((IFn)((Var)IsSeqVar).getRawRoot()).invoke(state);
		// A state that arrives as a seq of key-value pairs is turned into a hash map first, as
		// Clojure map destructuring does; a map passes through unchanged.
		object stateMap = RT.booleanCast(stateIsSeq) ? PersistentHashMap.create((ISeq)((IFn)((Var)SeqVar).getRawRoot()).invoke((ISeq)state)) : state;
		object rules = RT.get(stateMap, RulesKey);
		object onTurn = RT.get(stateMap, OnTurnKey);
		// The legal combination types are looked up in the rules map by calling the keyword, so
		// nil rules give nil here.
		object legalCombiTypes = ((IFn)LegalCombiTypesKey).invoke(rules);
		// filter keeps order, so last picks the most recent non-empty play. For on-turn [{:act
		// :play :cards [a]} {:act :pass}], the first entry is chosen. If there is no qualifying
		// entry, last gives nil and every later lookup gives nil.
		object lastPlay = ((IFn)((Var)LastVar).getRawRoot()).invoke(((IFn)((Var)FilterVar).getRawRoot()).invoke(new PlayCardsSelector(), onTurn));
		object lastPlayIsSeq = ((IFn)((Var)IsSeqVar).getRawRoot()).invoke(lastPlay);
		object lastPlayMap = RT.booleanCast(lastPlayIsSeq) ? PersistentHashMap.create((ISeq)((IFn)((Var)SeqVar).getRawRoot()).invoke((ISeq)lastPlay)) : lastPlay;
		object cards = RT.get(lastPlayMap, CardsKey);
		// :replace comes from the same play entry and is passed to the combination step together
		// with its cards.
		object replace = RT.get(lastPlayMap, ReplaceKey);
		// cards->combis runs only when cards has a seq, with rules, cards, legal types and
		// replace, and the first of its results is returned. Empty or missing cards give nil
		// without calling it.
		return ((ISeq)(object)((IFn)((Var)SeqVar).getRawRoot()).invoke(cards)) != null ? ((IFn)((Var)FirstVar).getRawRoot()).invoke(((IFn)((Var)CardsToCombisVar).getRawRoot()).invoke(rules, cards, legalCombiTypes, replace)) : null;
	}
	public override bool HasArity(int i)
	{
		if (i != 1)
		{
			return false;
		}
		return true;
	}
}
namespace a
{
	public static class gd_expr_62
	{
		public static void eval()
		{
			// Binds on-table-combi to a new instance, with metadata describing one argument
			// destructured for rules and on-turn.
			Var var = RT.var("nornerio.gd", "on-table-combi");
			var.bindRoot(new OnTableCombiFunction());
			var.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null, "arglists"), PersistentList.create((System.Collections.IList)new object[]{RT.vector(RT.mapUniqueKeys(Keyword.intern((string)null, "keys"), RT.vector(Symbol.intern((string)null, "rules"), Symbol.intern((string)null, "on-turn"))))}), Keyword.intern((string)null, "doc"), "牌桌上最近一次打出的牌型", Keyword.intern((string)null, "source-span"), RT.mapUniqueKeys(Keyword.intern((string)null, "start-line"), 765, Keyword.intern((string)null, "start-column"), 2, Keyword.intern((string)null, "end-line"), 771, Keyword.intern((string)null, "end-column"), 74), Keyword.intern((string)null, "column"), 2, Keyword.intern((string)null, "line"), 765, Keyword.intern((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
		}
	}
	public static class gd_expr_63
	{
		public static void eval()
		{
		}
	}
}
/// <summary>
/// Chooses who plays next. The result is a one-entry map from a position to a vector of act
/// keywords, the same shape the tribute refusal stores under :next-acts.
/// </summary>
public class NextPlayActsFunction : AFunction
{
	// static fields
	internal static Keyword DeclareTakeOverKey;
	internal static Keyword AdminPosKey;
	internal static Keyword PosKey;
	internal static Keyword FinishedKey;
	internal static Keyword PlayKey;
	internal static Var PlayTurnWinVar;
	internal static Var TurnLastPlayVar;
	internal static Var DownUnfinishedPosVar;
	internal static Var NthVar;
	static NextPlayActsFunction()
	{
		DeclareTakeOverKey = Keyword.intern((string)null, "declare-take-over");
		AdminPosKey = Keyword.intern((string)null, "admin-pos");
		PosKey = Keyword.intern((string)null, "pos");
		FinishedKey = Keyword.intern((string)null, "finish?");
		PlayKey = Keyword.intern((string)null, "play");
		PlayTurnWinVar = RT.var("nornerio.gd.core", "play-turn-win?");
		TurnLastPlayVar = RT.var("nornerio.gd.core", "turn-last-play");
		DownUnfinishedPosVar = RT.var("nornerio.gd.core", "down-unfinished-pos");
		NthVar = RT.var("clojure.core", "nth");
	}
	// constructors
	public NextPlayActsFunction() : base()
	{
	}
	// methods
	public APersistentMap invokeTyped(object rules, object players, object onTurn, object pos)
	{
		// play-turn-win? decides whether the current turn is over, and each branch below then
		// picks a different position.
		object turnWon = ((IFn)((Var)PlayTurnWinVar).getRawRoot()).invoke(players, onTurn);
		APersistentMap result;
		if (RT.booleanCast(turnWon))
		{
			// The turn's winner is the :pos of turn-last-play's entry. nth with a nil default
			// means an index past the end of players gives a nil :finish? instead of throwing.
			object lastPos = ((IFn)PosKey).invoke(((IFn)((Var)TurnLastPlayVar).getRawRoot()).invoke(onTurn));
			object finished = ((IFn)FinishedKey).invoke(((IFn)((Var)NthVar).getRawRoot()).invoke(players, lastPos, null));
			// If the winner has already finished, the admin position is told to
			// :declare-take-over; otherwise the winner leads with [:play]. For example, if the
			// last play came from position 1 and players[1] has :finish? true, the result is
			// {admin-pos [:declare-take-over]}.
			result = RT.booleanCast(finished) ? (APersistentMap)RT.mapUniqueKeys(((IFn)AdminPosKey).invoke(rules), RT.vector(DeclareTakeOverKey)) : (APersistentMap)RT.mapUniqueKeys(lastPos, RT.vector(PlayKey));
		}
		else
		{
			// The turn goes on: down-unfinished-pos derives the next position from players and
			// pos, and that position gets [:play].
			result = (APersistentMap)RT.mapUniqueKeys(((IFn)((Var)DownUnfinishedPosVar).getRawRoot()).invoke(players, pos), RT.vector(PlayKey));
		}
		return result;
	}
	public override object invoke(object rules, object players, object onTurn, object pos)
	{
		// The untyped four-argument entry point, which callers reach through the var, forwards to
		// invokeTyped.
		return (APersistentMap)invokeTyped(rules, players, onTurn, pos);
	}
	/// <summary>
	/// Four arguments only, matching rules, players, on-turn and pos.
	/// </summary>
	public override bool HasArity(int i)
	{
		if (i != 4)
		{
			return false;
		}
		return true;
	}
}
namespace a
{
	public static class gd_expr_64
	{
		public static void eval()
		{
			// Binds next-play-acts, whose metadata marks it private. The next-acts functions below
			// call it through this var, so this eval must have run before they are invoked.
			Var var = RT.var("nornerio.gd", "next-play-acts");
			var.bindRoot(new NextPlayActsFunction());
			var.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null, "private"), Magic.Constants.True, Keyword.intern((string)null, "arglists"), PersistentList.create((System.Collections.IList)new object[]{RT.vector(Symbol.intern((string)null, "rules"), Symbol.intern((string)null, "players"), Symbol.intern((string)null, "on-turn"), Symbol.intern((string)null, "pos"))}), Keyword.intern((string)null, "doc"), "下一步要:play的acts,提取的公共函数\n  特别的，其中可能需要接风出牌，此时下一步动作是声明接风", Keyword.intern((string)null, "source-span"), RT.mapUniqueKeys(Keyword.intern((string)null, "start-line"), 782, Keyword.intern((string)null, "start-column"), 2, Keyword.intern((string)null, "end-line"), 791, Keyword.intern((string)null, "end-column"), 55), Keyword.intern((string)null, "column"), 2, Keyword.intern((string)null, "line"), 782, Keyword.intern((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
		}
	}
	public static class gd_expr_65
	{
		public static void eval()
		{
		}
	}
}
/// <summary>
/// Next acts right after a play, given the players and on-turn as they stand after that play; the
/// state itself is read only for :rules.
/// </summary>
public class NextActsAfterPlayFunction : AFunction
{
	// static fields
	internal static Keyword HintCardsCountKey;
	internal static Keyword HintCountKey;
	internal static Keyword ElseKey;
	internal static Keyword AdminPosKey;
	internal static Keyword PosKey;
	internal static Keyword HintFinishOrderKey;
	internal static Keyword RulesKey;
	internal static Keyword CardsKey;
	internal static Var NextPlayActsVar;
	internal static Var SeqVar;
	internal static Var NthVar;
	internal static Var HintCardsCountVar;
	internal static Var IsSeqVar;
	internal static Var IsEmptyVar;
	static NextActsAfterPlayFunction()
	{
		HintCardsCountKey = Keyword.intern((string)null, "hint-cards-count");
		HintCountKey = Keyword.intern((string)null, "hint-count");
		ElseKey = Keyword.intern((string)null, "else");
		AdminPosKey = Keyword.intern((string)null, "admin-pos");
		PosKey = Keyword.intern((string)null, "pos");
		HintFinishOrderKey = Keyword.intern((string)null, "hint-finish-order");
		RulesKey = Keyword.intern((string)null, "rules");
		CardsKey = Keyword.intern((string)null, "cards");
		NextPlayActsVar = RT.var("nornerio.gd", "next-play-acts");
		SeqVar = RT.var("clojure.core", "seq");
		NthVar = RT.var("clojure.core", "nth");
		HintCardsCountVar = RT.var("nornerio.gd.core", "hint-cards-count");
		IsSeqVar = RT.var("clojure.core", "seq?");
		IsEmptyVar = RT.var("clojure.core", "empty?");
	}
	// constructors
	public NextActsAfterPlayFunction() : base()
	{
	}
	// methods
	public override object invoke(object stateArg, object moveArg, object playersAfterPlay, object onTurnAfterPlay)
	{
		object state = stateArg;
		object stateIsSeq = ((IFn)((Var)IsSeqVar).getRawRoot()).invoke(state);
		// The state and the move each go through the same seq-to-map step before their keys are
		// read.
		object stateMap = RT.booleanCast(stateIsSeq) ? PersistentHashMap.create((ISeq)((IFn)((Var)SeqVar).getRawRoot()).invoke((ISeq)state)) : state;
		object rules = RT.get(stateMap, RulesKey);
		object move = moveArg;
		object moveIsSeq = ((IFn)((Var)IsSeqVar).getRawRoot()).invoke(move);
		object moveMap = RT.booleanCast(moveIsSeq) ? PersistentHashMap.create((ISeq)((IFn)((Var)SeqVar).getRawRoot()).invoke((ISeq)move)) : move;
		object pos = RT.get(moveMap, PosKey);
		object cards = RT.get(moveMap, CardsKey);
		object rulesArg = rules;
		object rulesIsSeq = ((IFn)((Var)IsSeqVar).getRawRoot()).invoke(rulesArg);
		// The rules get the same treatment before :hint-count and :admin-pos are read.
		object rulesMap = RT.booleanCast(rulesIsSeq) ? PersistentHashMap.create((ISeq)((IFn)((Var)SeqVar).getRawRoot()).invoke((ISeq)rulesArg)) : rulesArg;
		object hintCount = RT.get(rulesMap, HintCountKey);
		object adminPos = RT.get(rulesMap, AdminPosKey);
		// handCards are the cards left in the mover's hand, read from players-after-play at the
		// move's pos; an index past the end of players gives nil.
		object handCards = ((IFn)CardsKey).invoke(((IFn)((Var)NthVar).getRawRoot()).invoke(playersAfterPlay, pos, null));
		object handEmpty = ((IFn)((Var)IsEmptyVar).getRawRoot()).invoke(handCards);
		object result;
		// empty? is true for both an empty and a nil hand. Either way the mover is treated as out,
		// and the admin position is asked for :hint-finish-order, with no hint or play decided
		// here.
		if (RT.booleanCast(handEmpty))
			result = RT.mapUniqueKeys(adminPos, RT.vector(HintFinishOrderKey));
		else
		{
			// hint-cards-count receives the cards just played, the remaining hand and the rules'
			// hint count. A truthy answer gives the mover a [:hint-cards-count] act ahead of the
			// next play.
			object shouldHint = ((IFn)((Var)HintCardsCountVar).getRawRoot()).invoke(cards, handCards, hintCount);
			// Otherwise the decision goes to next-play-acts, looked up through its var at this
			// call, using the after-play players and on-turn rather than anything from state.
			result = RT.booleanCast(shouldHint) ? RT.mapUniqueKeys(pos, RT.vector(HintCardsCountKey)) : ((IFn)((Var)NextPlayActsVar).getRawRoot()).invoke(rules, playersAfterPlay, onTurnAfterPlay, pos);
		}
		return result;
	}
	public override bool HasArity(int i)
	{
		// Four arguments only: state, move, players after the play and on-turn after the play.
		if (i != 4)
		{
			return false;
		}
		return true;
	}
}
namespace a
{
	public static class gd_expr_66
	{
		public static void eval()
		{
			// Binds next-acts-after-play to a new instance, with metadata describing a state
			// destructured for rules and a move destructured for pos and cards.
			Var var = RT.var("nornerio.gd", "next-acts-after-play");
			var.bindRoot(new NextActsAfterPlayFunction());
			var.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null, "arglists"), PersistentList.create((System.Collections.IList)new object[]{RT.vector(RT.mapUniqueKeys(Keyword.intern((string)null, "keys"), RT.vector(Symbol.intern((string)null, "rules")), Keyword.intern((string)null, "as"), Symbol.intern((string)null, "_state")), RT.mapUniqueKeys(Keyword.intern((string)null, "keys"), RT.vector(Symbol.intern((string)null, "pos"), Symbol.intern((string)null, "cards")), Keyword.intern((string)null, "as"), Symbol.intern((string)null, "_move")), Symbol.intern((string)null, "players-after-play"), Symbol.intern((string)null, "on-turn-after-play"))}), Keyword.intern((string)null, "doc"), "出牌后的下一步动作", Keyword.intern((string)null, "source-span"), RT.mapUniqueKeys(Keyword.intern((string)null, "start-line"), 804, Keyword.intern((string)null, "start-column"), 2, Keyword.intern((string)null, "end-line"), 817, Keyword.intern((string)null, "end-column"), 74), Keyword.intern((string)null, "column"), 2, Keyword.intern((string)null, "line"), 804, Keyword.intern((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
		}
	}
}
/// <summary>
/// Continues play after a card-count hint: it reads rules, players and on-turn from the state and
/// the position from the move, then returns whatever next-play-acts gives.
/// </summary>
public class NextActsAfterHintCardsCountFunction : AFunction
{
	// static fields
	internal static Keyword OnTurnKey;
	internal static Keyword PosKey;
	internal static Keyword RulesKey;
	internal static Keyword PlayersKey;
	internal static Var NextPlayActsVar;
	internal static Var SeqVar;
	internal static Var IsSeqVar;
	static NextActsAfterHintCardsCountFunction()
	{
		OnTurnKey = Keyword.intern((string)null, "on-turn");
		PosKey = Keyword.intern((string)null, "pos");
		RulesKey = Keyword.intern((string)null, "rules");
		PlayersKey = Keyword.intern((string)null, "players");
		NextPlayActsVar = RT.var("nornerio.gd", "next-play-acts");
		SeqVar = RT.var("clojure.core", "seq");
		IsSeqVar = RT.var("clojure.core", "seq?");
	}
	// constructors
	public NextActsAfterHintCardsCountFunction() : base()
	{
	}
	// methods
	public override object invoke(object stateArg, object moveArg)
	{
		object state = stateArg;
		object stateIsSeq = ((IFn)((Var)IsSeqVar).getRawRoot()).invoke(state);
		object stateMap = RT.booleanCast(stateIsSeq) ? PersistentHashMap.create((ISeq)((IFn)((Var)SeqVar).getRawRoot()).invoke((ISeq)state)) : state;
		object rules = RT.get(stateMap, RulesKey);
		object players = RT.get(stateMap, PlayersKey);
		object onTurn = RT.get(stateMap, OnTurnKey);
		object move = moveArg;
		object moveIsSeq = ((IFn)((Var)IsSeqVar).getRawRoot()).invoke(move);
		object moveMap = RT.booleanCast(moveIsSeq) ? PersistentHashMap.create((ISeq)((IFn)((Var)SeqVar).getRawRoot()).invoke((ISeq)move)) : move;
		object pos = RT.get(moveMap, PosKey);
		// Here players and on-turn come from the state itself, while NextActsAfterPlayFunction
		// takes them as separate arguments; pos is the position that made the hint.
		return ((IFn)((Var)NextPlayActsVar).getRawRoot()).invoke(rules, players, onTurn, pos);
	}
	public override bool HasArity(int i)
	{
		// Two arguments only: state and move.
		if (i != 2)
		{
			return false;
		}
		return true;
	}
}
namespace a
{
	public static class gd_expr_67
	{
		public static void eval()
		{
			// Binds next-acts-after-hint-cards-count to a new instance, with metadata describing a
			// state destructured for rules, players and on-turn and a move destructured for pos.
			Var var = RT.var("nornerio.gd", "next-acts-after-hint-cards-count");
			var.bindRoot(new NextActsAfterHintCardsCountFunction());
			var.setMeta((IPersistentMap)RT.mapUniqueKeys(Keyword.intern((string)null, "arglists"), PersistentList.create((System.Collections.IList)new object[]{RT.vector(RT.mapUniqueKeys(Keyword.intern((string)null, "keys"), RT.vector(Symbol.intern((string)null, "rules"), Symbol.intern((string)null, "players"), Symbol.intern((string)null, "on-turn"))), RT.mapUniqueKeys(Keyword.intern((string)null, "keys"), RT.vector(Symbol.intern((string)null, "pos"))))}), Keyword.intern((string)null, "doc"), "报牌后的下一步动作，接着打牌", Keyword.intern((string)null, "source-span"), RT.mapUniqueKeys(Keyword.intern((string)null, "start-line"), 819, Keyword.intern((string)null, "start-column"), 2, Keyword.intern((string)null, "end-line"), 822, Keyword.intern((string)null, "end-column"), 46), Keyword.intern((string)null, "column"), 2, Keyword.intern((string)null, "line"), 819, Keyword.intern((string)null, "file"), "/Users/gitlab/builds/F8FxUM-B/0/client/integrated/deps/gitlab/nornerio/gd-master/src/nornerio/gd.cljc"));
		}
	}
}
