#pragma warning disable CS0109
using Fn = clojure.lang.AFunction;
using clojure.lang;
using Magic;

/// <summary>
/// The camp holding the seat that finished first (finish place 0); nil while nobody has finished.
/// </summary>
public class WinCamp : clojure.lang.AFunction {
    internal readonly static Var FinishOrderPosVar;
    internal readonly static Var FinishOrdersVar;
    internal readonly static Var FirstVar;
    internal readonly static Var FilterVar;
    static WinCamp() {
        FinishOrderPosVar = RT.var("nornerio.gd.core", "finish-order->pos");
        FinishOrdersVar = RT.var("nornerio.gd.core", "finish-orders");
        FirstVar = RT.var("clojure.core", "first");
        FilterVar = RT.var("clojure.core", "filter");
    }
    public WinCamp() {
    }
    public override object invoke(object players, object camps)
    {
        object firstPos = ((IFn)FinishOrderPosVar.getRawRoot()).invoke(((IFn)FinishOrdersVar.getRawRoot()).invoke(players), 0L);
        if (firstPos == null) return null;
        return ((IFn)FirstVar.getRawRoot()).invoke(((IFn)FilterVar.getRawRoot()).invoke(new CampHasSeat { Pos = firstPos }, camps));
    }
    public override bool HasArity(int c) {
        if (c != 2) {
            return false;
        }
        return true;
    }
}

/// <summary>
/// A camp (a set of seats) called as a predicate on Pos.
/// </summary>
public class CampHasSeat : clojure.lang.AFunction {
    internal object Pos;
    public CampHasSeat() {
    }
    public override object invoke(object camp)
    {
        return ((IFn)camp).invoke(Pos);
    }
    public override bool HasArity(int c) {
        if (c != 1) {
            return false;
        }
        return true;
    }
}

/// <summary>
/// True when every seat of some camp has :finish? set, which ends the hand.
/// </summary>
public class HaveCampFinish : clojure.lang.AFunction, Magic.Function<bool, object, object> {
    internal readonly static Keyword FinishKey;
    internal readonly static Var NthVar;
    static HaveCampFinish() {
        FinishKey = Keyword.intern((string)null, "finish?");
        NthVar = RT.var("clojure.core", "nth");
    }
    public HaveCampFinish() {
    }
    public bool invokeTyped(object players, object camps)
    {
        for (ISeq cs = RT.seq(camps); cs != null; cs = cs.next()) {
            bool all = true;
            for (ISeq ps = RT.seq(cs.first()); ps != null && all; ps = ps.next())
                all = RT.booleanCast(FinishKey.invoke(((IFn)NthVar.getRawRoot()).invoke(players, ps.first())));
            if (all) return true;
        }
        return false;
    }
    public override object invoke(object players, object camps)
    {
        return invokeTyped(players, camps) ? (object)Magic.Constants.True : (object)Magic.Constants.False;
    }
    public override bool HasArity(int c) {
        if (c != 2) {
            return false;
        }
        return true;
    }
}

/// <summary>
/// The next seat after pos, going round the table, whose player has not finished. pos itself comes
/// last, so a lone unfinished player gets its own seat back; nil when everybody has finished.
/// </summary>
public class DownUnfinishedPos : clojure.lang.AFunction {
    internal readonly static Var NthVar;
    static DownUnfinishedPos() {
        NthVar = RT.var("clojure.core", "nth");
    }
    public DownUnfinishedPos() {
    }
    public override object invoke(object players, object pos)
    {
        int n = RT.count(players);
        long from = RT.longCast(pos);
        NotFinished notFinished = new NotFinished();
        for (long i = 1; i <= n; i++) {
            long p = (from + i) % n;
            if (notFinished.invokeTyped(((IFn)NthVar.getRawRoot()).invoke(players, p))) return p;
        }
        return null;
    }
    public override bool HasArity(int c) {
        if (c != 2) {
            return false;
        }
        return true;
    }
}
