using clojure.lang;

public partial class AddVisibleFieldsFn
{
  internal static Keyword DbKvKey = Keyword.intern((string)null, "db-kv");
  /// <summary>
  /// The user's visible fields, kept at [:game-field-source user :game-field], with the event's
  /// :fields added; a field whose :field/id is there already takes the place of the old one.
  /// </summary>
  public object invokeTyped(object context, object ev)
  {
    object isSeq = ((IFn)(object)SeqPredicateVar.getRawRoot()).invoke((object)context);
    object ctx = (isSeq is bool ? (bool)isSeq : isSeq != null) ? PersistentHashMap.create((ISeq)(object)((IFn)(object)SeqVar.getRawRoot()).invoke((object)(ISeq)context)) : context;
    object isSeq2 = ((IFn)(object)SeqPredicateVar.getRawRoot()).invoke((object)ev);
    object options = (isSeq2 is bool ? (bool)isSeq2 : isSeq2 != null) ? PersistentHashMap.create((ISeq)(object)((IFn)(object)SeqVar.getRawRoot()).invoke((object)(ISeq)ev)) : ev;
    object username = ((IFn)RT.get((object)ctx, (object)FTokenKey)).invoke((object)UsernameKey);
    object shown = ((IFn)RT.get((object)ctx, (object)DbKvKey)).invoke((object)GameFieldSourceKey, username, (object)GameFieldKey);
    object fields = ((IFn)(object)ValsVar.getRawRoot()).invoke(((IFn)(object)ReduceVar.getRawRoot()).invoke((object)new AssocFieldIdFn(), (object)PersistentArrayMap.EMPTY, ((IFn)(object)ConcatVar.getRawRoot()).invoke(shown, RT.get((object)options, (object)FieldsKey))));
    return (APersistentMap)(object)RT.mapUniqueKeys(new object[]{
    DbTxKey, RT.vector(RT.vector(DbAssocInKey, RT.vector(GameFieldSourceKey, username, GameFieldKey), fields))});
  }
}
