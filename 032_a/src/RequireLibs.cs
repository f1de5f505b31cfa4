public class RequireLibs : clojure.lang.AFunction {
internal static clojure.lang.Keyword ExcludeKeyword;
internal static clojure.lang.Var RequireVar;
internal static clojure.lang.Var ReferVar;
static RequireLibs(){
 // The keyword is interned once here so every use shares the same instance.
 ExcludeKeyword = clojure.lang.Keyword.intern((string)null, "exclude");
 RequireVar = clojure.lang.RT.var("clojure.core", "require");
 ReferVar = clojure.lang.RT.var("clojure.core", "refer");
}
public RequireLibs() {
}

/// <summary>
/// Only the zero-argument form is declared, matching a require step that takes no input.
/// </summary>
public override bool HasArity(int arity) {
    if (arity != 0) {
    return false;
    }
return true;
}}
