using clojure.lang;

public class RegisterLoadedLibsFn : AFunction
{
  internal static Var ConjFn;
  internal static Var CommuteFn;
  internal static Var DerefFn;
  static RegisterLoadedLibsFn()
  {
    ConjFn = RT.var("clojure.core", "conj");
    CommuteFn = RT.var("clojure.core", "commute");
    DerefFn = RT.var("clojure.core", "deref");
  }
  public RegisterLoadedLibsFn()
  {
  }
  public override object invoke()
  {
    // Deref of the *loaded-libs* var yields the ref, and commute applies conj to the set that ref
    // holds. A symbol that is already present leaves the set as it is.
    return ((IFn)(object)CommuteFn.getRawRoot()).invoke((object)((IFn)(object)DerefFn.getRawRoot()).invoke((object)RT.var("clojure.core", "*loaded-libs*")), (object)ConjFn.getRawRoot(), (object)(Symbol)(object)((IObj)(object)Symbol.intern((string)null, "nornerio.data-sync.sync-source.basic-sse")).
    withMeta((IPersistentMap)(object)(APersistentMap)(object)RT.mapUniqueKeys(new object[]{
    Keyword.intern((string)null, "doc"), "与game-sse不同，是早期接收直送事件的sse通道。目前是在C#接入，Clojure域部分桥接。"})));
  }
  public override bool HasArity(int arity)
  {
    if (arity != 0)
    {
      return false;
    }
    return true;
  }
}
