/*
 * Pulls :raw-event out of the event and passes it to open-when-received in the basic-sse
 * namespace. The context is ignored.
 */
using clojure.lang;

public class OpenWhenReceivedFn : AFunction
{
  internal static Keyword RawEventKey;
  internal static Var SeqVar;
  internal static Var SeqPredicateVar;
  internal static Var OpenWhenReceivedVar;
  static OpenWhenReceivedFn()
  {
    RawEventKey = Keyword.intern((string)null, "raw-event");
    SeqVar = RT.var("clojure.core", "seq");
    SeqPredicateVar = RT.var("clojure.core", "seq?");
    OpenWhenReceivedVar = RT.var("nornerio.data-sync.sync-source.basic-sse", "open-when-received");
  }
  public OpenWhenReceivedFn()
  {
  }
  public override object invoke(object
  context, object evt)
  {
    object arg = evt;
    object isSeq = ((IFn)(object)SeqPredicateVar.getRawRoot()).invoke((object)arg);
    // A seq argument of flat key/value pairs is first made into a hash map, as map destructuring
    // does. A map is used as it is.
    object options = (isSeq is bool ? (bool)isSeq : isSeq != null) ? PersistentHashMap.create((ISeq)(object)((IFn)(object)SeqVar.getRawRoot()).invoke((object)(ISeq)arg)) : arg;
    object raw_event = RT.get((object)options, (object)RawEventKey);
    // The var's root is read on each call, so whatever open-when-received is bound to at that
    // moment is what runs.
    return ((IFn)(object)OpenWhenReceivedVar.getRawRoot()).invoke((object)raw_event);
  }
  public override bool HasArity(int arity)
  {
    if (arity != 2)
    {
      return false;
    }
    return true;
  }
}
