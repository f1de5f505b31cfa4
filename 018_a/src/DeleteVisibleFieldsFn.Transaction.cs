using clojure.lang;

public partial class DeleteVisibleFieldsFn
{
  internal static Keyword DbKvKey = Keyword.intern((string)null, "db-kv");
  /// <summary>
  /// The user's visible fields, kept at [:game-field-source user :game-field], without those whose
  /// :field/id is one of the event's :field/ids.
  /// </summary>
  public object invokeTyped(object context, object ev)
  {
    object isSeq = ((IFn)(object)SeqPredicateVar.getRawRoot()).invoke((object)context);
    object ctx = (isSeq is bool ? (bool)isSeq : isSeq != null) ? PersistentHashMap.create((ISeq)(object)((IFn)(object)SeqVar.getRawRoot()).invoke((object)(ISeq)context)) : context;
    object isSeq2 = ((IFn)(object)SeqPredicateVar.getRawRoot()).invoke((object)ev);
    object options = (isSeq2 is bool ? (bool)isSeq2 : isSeq2 != null) ? PersistentHashMap.create((ISeq)(object)((IFn)(object)SeqVar.getRawRoot()).invoke((object)(ISeq)ev)) : ev;
    object username = ((IFn)RT.get((object)ctx, (object)FTokenKey)).invoke((object)UsernameKey);
    object shown = ((IFn)RT.get((object)ctx, (object)DbKvKey)).invoke((object)GameFieldSourceKey, username, (object)GameFieldKey);
    // (comp not (set ids) :field/id): true for a field whose id is not among the deleted ones.
    object kept = ((IFn)(object)CompVar.getRawRoot()).invoke(NotVar.getRawRoot(), ((IFn)(object)SetVar.getRawRoot()).invoke(RT.get((object)options, (object)FieldIdsKey)), (object)FieldIdKey);
    return (APersistentMap)(object)RT.mapUniqueKeys(new object[]{
    DbTxKey, RT.vector(RT.vector(DbAssocInKey, RT.vector(GameFieldSourceKey, username, GameFieldKey), ((IFn)(object)FilterVar.getRawRoot()).invoke(kept, shown)))});
  }
}
