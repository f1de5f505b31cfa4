// Stand-in for UnityEngine.Assertions: the code imports the namespace and calls none of it; a namespace reaches
// another assembly only with a type in it.
namespace UnityEngine.Assertions
{
    public static class Assert { }
}
