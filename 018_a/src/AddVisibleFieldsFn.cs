/*
 * Handles the :add-visible-fields case of the effect-as-data-sync multimethod, which
 * basic_sse_expr_2 registers it under. invoke passes the context and the event on to invokeTyped
 * unchanged. The static constructor runs once per process. It interns the keywords this class
 * keeps, namespaced ones such as :db/assoc-in and :field/id among them. It also resolves the
 * clojure.core vars concat, assoc, reduce, vals, seq and seq?, so calls use these cached objects
 * and do not look them up again.
 */
using clojure.lang;

public partial class AddVisibleFieldsFn : AFunction
{
  internal static Keyword GameFieldSourceKey;
  internal static Keyword StartLineKey;
  internal static Keyword SourceSpanKey;
  internal static Keyword FTokenKey;
  internal static Keyword FieldsKey;
  internal static Keyword UsernameKey;
  internal static Keyword EndColumnKey;
  internal static Keyword ColumnKey;
  internal static Keyword DbAssocInKey;
  internal static Keyword LineKey;
  internal static Keyword EndLineKey;
  internal static Keyword StartColumnKey;
  internal static Keyword DbTxKey;
  internal static Keyword GameFieldKey;
  internal static Keyword FieldIdKey;
  internal static Var ConcatVar;
  internal static Var AssocVar;
  internal static Var ReduceVar;
  internal static Var ValsVar;
  internal static Var SeqVar;
  internal static Var SeqPredicateVar;
  static AddVisibleFieldsFn()
  {
    GameFieldSourceKey = Keyword.intern((string)null, "game-field-source");
    StartLineKey = Keyword.intern((string)null, "start-line");
    SourceSpanKey = Keyword.intern((string)null, "source-span");
    FTokenKey = Keyword.intern((string)null, "f-token");
    FieldsKey = Keyword.intern((string)null, "fields");
    UsernameKey = Keyword.intern((string)null, "username");
    EndColumnKey = Keyword.intern((string)null, "end-column");
    ColumnKey = Keyword.intern((string)null, "column");
    DbAssocInKey = Keyword.intern("db", "assoc-in");
    LineKey = Keyword.intern((string)null, "line");
    EndLineKey = Keyword.intern((string)null, "end-line");
    StartColumnKey = Keyword.intern((string)null, "start-column");
    DbTxKey = Keyword.intern((string)null, "db-tx");
    GameFieldKey = Keyword.intern((string)null, "game-field");
    FieldIdKey = Keyword.intern("field", "id");
    ConcatVar = RT.var("clojure.core", "concat");
    AssocVar = RT.var("clojure.core", "assoc");
    ReduceVar = RT.var("clojure.core", "reduce");
    ValsVar = RT.var("clojure.core", "vals");
    SeqVar = RT.var("clojure.core", "seq");
    SeqPredicateVar = RT.var("clojure.core", "seq?");
  }
  public AddVisibleFieldsFn()
  {
  }
  public override object invoke(object
  context, object ev)
  {
    return invokeTyped(context, ev);
  }
  /// <summary>
  /// Only arity 2 is accepted, the (context event) pair that the multimethod passes to each of its
  /// methods.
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
