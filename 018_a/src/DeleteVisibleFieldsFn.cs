/*
 * Handles the :delete-visible-fields case of effect-as-data-sync, which basic_sse_expr_3 registers
 * it under. invoke passes the context and the event on to invokeTyped. The static constructor runs
 * once per process. It interns the keywords this class keeps, among them :field/ids and :field/id,
 * and resolves comp, not, set, seq, filter and seq? from clojure.core.
 */
using clojure.lang;

public partial class DeleteVisibleFieldsFn : AFunction
{
  internal static Keyword GameFieldSourceKey;
  internal static Keyword FieldIdsKey;
  internal static Keyword FTokenKey;
  internal static Keyword UsernameKey;
  internal static Keyword DbAssocInKey;
  internal static Keyword DbTxKey;
  internal static Keyword GameFieldKey;
  internal static Keyword FieldIdKey;
  internal static Var CompVar;
  internal static Var NotVar;
  internal static Var SetVar;
  internal static Var SeqVar;
  internal static Var FilterVar;
  internal static Var SeqPredicateVar;
  static DeleteVisibleFieldsFn()
  {
    GameFieldSourceKey = Keyword.intern((string)null, "game-field-source");
    FieldIdsKey = Keyword.intern("field", "ids");
    FTokenKey = Keyword.intern((string)null, "f-token");
    UsernameKey = Keyword.intern((string)null, "username");
    DbAssocInKey = Keyword.intern("db", "assoc-in");
    DbTxKey = Keyword.intern((string)null, "db-tx");
    GameFieldKey = Keyword.intern((string)null, "game-field");
    FieldIdKey = Keyword.intern("field", "id");
    CompVar = RT.var("clojure.core", "comp");
    NotVar = RT.var("clojure.core", "not");
    SetVar = RT.var("clojure.core", "set");
    SeqVar = RT.var("clojure.core", "seq");
    FilterVar = RT.var("clojure.core", "filter");
    SeqPredicateVar = RT.var("clojure.core", "seq?");
  }
  public DeleteVisibleFieldsFn()
  {
  }
  public override object invoke(object
  context, object ev)
  {
    return invokeTyped(context, ev);
  }
  /// <summary>
  /// Only arity 2 is accepted, matching the (context event) pair that MultiFn hands to its methods.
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
