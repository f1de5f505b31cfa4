/*
 * Turns an event into {:hyperlink v} when its :event/when-received value v is non-empty, and into
 * nil otherwise.
 */
using clojure.lang;

public class ExtractHyperlinkFn : AFunction
{
  internal static Keyword HyperlinkKey;
  internal static Keyword WhenReceivedKey;
  internal static Var NotEmptyVar;
  internal static Var SeqVar;
  internal static Var SeqPredicateVar;
  static ExtractHyperlinkFn()
  {
    HyperlinkKey = Keyword.intern((string)null, "hyperlink");
    WhenReceivedKey = Keyword.intern("event", "when-received");
    NotEmptyVar = RT.var("clojure.core", "not-empty");
    SeqVar = RT.var("clojure.core", "seq");
    SeqPredicateVar = RT.var("clojure.core", "seq?");
  }
  public ExtractHyperlinkFn()
  {
  }
  public override object invoke(object
  evt)
  {
    object arg = evt;
    object isSeq = ((IFn)(object)SeqPredicateVar.getRawRoot()).invoke((object)arg);
    // This follows map destructuring. A seq of flat key/value pairs is first built into a hash
    // map, and a map is used as it is.
    object options = (isSeq is bool ? (bool)isSeq : isSeq != null) ? PersistentHashMap.create((ISeq)(object)((IFn)(object)SeqVar.getRawRoot()).invoke((object)(ISeq)arg)) : arg;
    object whenReceived = RT.get((object)options, (object)WhenReceivedKey);
    // not-empty gives nil for nil or an empty collection. So {:event/when-received []} yields nil,
    // while {:event/when-received ["x"]} yields {:hyperlink ["x"]}.
    object nonEmpty = ((IFn)(object)NotEmptyVar.getRawRoot()).invoke((object)whenReceived);
    object hyperlink = nonEmpty;
    object result = nonEmpty != null ? 
    (APersistentMap)(object)RT.mapUniqueKeys(new object[]{
    HyperlinkKey, hyperlink}
    ) : null;
    return result;
  }
  public override bool HasArity(int arity)
  {
    if (arity != 1)
    {
      return false;
    }
    return true;
  }
}
