// Replacement for the Magic compiler's runtime: typed fn interfaces and boxed constants.
namespace Magic
{
    // A compiled fn's typed entry point; R is the result type, P1..Pn the parameter types.
    public interface Function<R> { R invokeTyped(); }
    public interface Function<R, P1> { R invokeTyped(P1 p1); }
    public interface Function<R, P1, P2> { R invokeTyped(P1 p1, P2 p2); }
    public interface Function<R, P1, P2, P3> { R invokeTyped(P1 p1, P2 p2, P3 p3); }
    public interface Function<R, P1, P2, P3, P4> { R invokeTyped(P1 p1, P2 p2, P3 p3, P4 p4); }
    public interface Function<R, P1, P2, P3, P4, P5> { R invokeTyped(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5); }
    public interface Function<R, P1, P2, P3, P4, P5, P6> { R invokeTyped(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6); }
    public interface Function<R, P1, P2, P3, P4, P5, P6, P7> { R invokeTyped(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7); }
    public interface Function<R, P1, P2, P3, P4, P5, P6, P7, P8> { R invokeTyped(P1 p1, P2 p2, P3 p3, P4 p4, P5 p5, P6 p6, P7 p7, P8 p8); }

    public static class Constants
    {
        public static readonly object True = true;
        public static readonly object False = false;
    }
}
