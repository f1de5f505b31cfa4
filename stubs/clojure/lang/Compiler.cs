// Replacement for ClojureCLR's clojure.lang: Compiler, reduced to the current namespace.
namespace clojure.lang
{
    public static class Compiler
    {
        public static Namespace CurrentNamespace => (Namespace)RT.CurrentNSVar.deref();
    }
}
