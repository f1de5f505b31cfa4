/*
 * Handles a directly delivered SSE event. The event's :raw-str is read as EDN, and the :event/sync
 * value of the result decides which effects come back. A legacy event is returned whole under one
 * key. For the sync modes, three parts are merged in order: what effect-as-data-sync makes of the
 * raw event, a hyperlink part and, for :report, a report part. When keys clash, a later part wins
 * over an earlier one.
 */
using clojure.lang;

public class ReceiveDirectEventFn : AFunction
{
  internal static Keyword StatisticIdKey;
  internal static Keyword LocationKey;
  internal static Keyword RawStrKey;
  internal static Keyword StartLineKey;
  internal static Keyword ReportKey;
  internal static Keyword SourceSpanKey;
  internal static Keyword ElseKey;
  internal static Keyword EndColumnKey;
  internal static Keyword TypeKey;
  internal static Keyword ReceiveDirectEventKey;
  internal static Keyword FromKey;
  internal static Keyword SyncKey;
  internal static Keyword ColumnKey;
  internal static Keyword EventKey;
  internal static Keyword RawEventKey;
  internal static Keyword LineKey;
  internal static Keyword NewLegacySseEventKey;
  internal static Keyword EndLineKey;
  internal static Keyword StartColumnKey;
  internal static Keyword VersionKey;
  internal static Keyword EnsureKey;
  internal static Keyword EventSyncKey;
  internal static Keyword SyncHyperlinkKey;
  internal static Var NotEmptyVar;
  internal static Var IntoVar;
  internal static Var NumberPredicateVar;
  internal static Var SeqVar;
  internal static Var FilterVar;
  internal static Var MapVar;
  internal static Var ReadStringVar;
  internal static Var NthVar;
  internal static Var SomePredicateVar;
  internal static Var EffectAsDataSyncVar;
  internal static Var SeqPredicateVar;
  internal static Var OpenWhenReceivedVar;
  internal static Var MergeVar;
  /// <summary>
  /// Keys and vars are resolved once. Every call still reads each var's current root through
  /// getRawRoot.
  /// </summary>
  static ReceiveDirectEventFn()
  {
    StatisticIdKey = Keyword.intern("event", "statistic-id");
    LocationKey = Keyword.intern("event", "location");
    RawStrKey = Keyword.intern((string)null, "raw-str");
    StartLineKey = Keyword.intern((string)null, "start-line");
    ReportKey = Keyword.intern((string)null, "report");
    SourceSpanKey = Keyword.intern((string)null, "source-span");
    ElseKey = Keyword.intern((string)null, "else");
    EndColumnKey = Keyword.intern((string)null, "end-column");
    TypeKey = Keyword.intern((string)null, "type");
    ReceiveDirectEventKey = Keyword.intern("action", "receive-direct-event");
    FromKey = Keyword.intern("event", "from");
    SyncKey = Keyword.intern((string)null, "sync");
    ColumnKey = Keyword.intern((string)null, "column");
    EventKey = Keyword.intern((string)null, "event");
    RawEventKey = Keyword.intern((string)null, "raw-event");
    LineKey = Keyword.intern((string)null, "line");
    NewLegacySseEventKey = Keyword.intern((string)null, "new-legacy-sse-event");
    EndLineKey = Keyword.intern((string)null, "end-line");
    StartColumnKey = Keyword.intern((string)null, "start-column");
    VersionKey = Keyword.intern("event", "version");
    EnsureKey = Keyword.intern((string)null, "ensure");
    EventSyncKey = Keyword.intern("event", "sync");
    SyncHyperlinkKey = Keyword.intern((string)null, "sync-hyperlink");
    NotEmptyVar = RT.var("clojure.core", "not-empty");
    IntoVar = RT.var("clojure.core", "into");
    NumberPredicateVar = RT.var("clojure.core", "number?");
    SeqVar = RT.var("clojure.core", "seq");
    FilterVar = RT.var("clojure.core", "filter");
    MapVar = RT.var("clojure.core", "map");
    ReadStringVar = RT.var("clojure.edn", "read-string");
    NthVar = RT.var("clojure.core", "nth");
    SomePredicateVar = RT.var("clojure.core", "some?");
    EffectAsDataSyncVar = RT.var("nornerio.data-sync.sync-source.basic-sse", "effect-as-data-sync");
    SeqPredicateVar = RT.var("clojure.core", "seq?");
    OpenWhenReceivedVar = RT.var("nornerio.data-sync.sync-source.basic-sse", "open-when-received");
    MergeVar = RT.var("clojure.core", "merge");
  }
  public ReceiveDirectEventFn()
  {
  }
  public override object invoke(object
  context, object evt)
  {
    object arg = evt;
    object isSeq = ((IFn)(object)SeqPredicateVar.getRawRoot()).invoke((object)arg);
    // A seq argument of key/value pairs is made into a hash map first, as map destructuring does.
    // A map passes through as it is.
    object options = (isSeq is bool ? (bool)isSeq : isSeq != null) ? PersistentHashMap.create((ISeq)(object)((IFn)(object)SeqVar.getRawRoot()).invoke((object)(ISeq)arg)) : arg;
    // edn/read-string gives nil for a nil :raw-str, so sync is nil and the event counts as legacy.
    // Malformed text makes the read throw, and the whole handler fails.
    object raw_event = ((IFn)(object)ReadStringVar.getRawRoot()).invoke(RT.get((object)options, (object)RawStrKey));
    // RT.get on something read that is not a map, such as a number, gives nil, so that event is
    // treated as legacy too.
    object sync = RT.get((object)raw_event, (object)EventSyncKey);
    // An event that names none of the :event/sync modes is a legacy one, taken whole by the C#
    // side through the :new-legacy-sse-event effect.
    if (!(Util.equiv(sync, (object)SyncKey) || Util.equiv(sync, (object)ReportKey) || Util.equiv(sync, (object)EnsureKey)))
    {
      // Nothing else is computed for a legacy event; effect-as-data-sync is not called for it.
      return (APersistentMap)(object)RT.mapUniqueKeys(new object[]{
      NewLegacySseEventKey, raw_event});
    }
    // The multimethod dispatches on the raw event's :event/type. An unregistered type gets nil
    // from the :default method, and merge accepts nil.
    object data_sync = ((IFn)(object)EffectAsDataSyncVar.getRawRoot()).invoke(context, raw_event);
    // :ensure has the data of the event's hyperlinks synced first (:sync-hyperlink); the
    // :hyperlink-synced event then brings back this :raw-event and opens them. The other modes
    // open them at once.
    object hyperlinks = Util.equiv(sync, (object)EnsureKey) ? (APersistentMap)(object)RT.mapUniqueKeys(new object[]{
    SyncHyperlinkKey, RT.mapUniqueKeys(new object[]{
    RawEventKey, raw_event})}) : ((IFn)(object)OpenWhenReceivedVar.getRawRoot()).invoke(raw_event);
    // :report also reports the receipt as an :action/receive-direct-event action with the
    // event's statistics keys that it has, or nil when it has none of them.
    object report = Util.equiv(sync, (object)ReportKey) ? (APersistentMap)(object)RT.mapUniqueKeys(new object[]{
    ReportKey, RT.mapUniqueKeys(new object[]{
    TypeKey, ReceiveDirectEventKey,
    EventKey, ((IFn)(object)NotEmptyVar.getRawRoot()).invoke(((IFn)(object)IntoVar.getRawRoot()).invoke((object)PersistentArrayMap.EMPTY, ((IFn)(object)FilterVar.getRawRoot()).invoke((object)new FilterNonEmptyFn(), (object)RT.mapUniqueKeys(new object[]{
    StatisticIdKey, RT.get(raw_event, StatisticIdKey), FromKey, RT.get(raw_event, FromKey), VersionKey, RT.get(raw_event, VersionKey), LocationKey, RT.get(raw_event, LocationKey)}))))})}) : null;
    // Example: with sync :report, data_sync {:a 1} and hyperlinks {:b 2}, the result is {:a 1, :b
    // 2, :report {...}}. If all three parts are nil, merge returns nil.
    return ((IFn)(object)MergeVar.getRawRoot()).invoke(data_sync, hyperlinks, report);
  }
  /// <summary>
  /// Only arity 2 is accepted, the (context event) pair.
  /// </summary>
  public override bool HasArity(int arity)
  {
    if (arity != 2)
    {
      return false;
    }
    return true;
  }
}
