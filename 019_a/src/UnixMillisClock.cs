/*
 * Returns the current UTC time as whole milliseconds since the Unix epoch, as a long from
 * invokeTyped and boxed from invoke.
 */
using System;
using clojure.lang;

public class UnixMillisClock : clojure.lang.AFunction, Magic.Function<long>
{
    static UnixMillisClock()
    {
        MinusVar = ((clojure.lang.Var) (RT.var("clojure.core", "-")));
    }
    public UnixMillisClock()
    {
    }

    public long invokeTyped()
    {
        var epoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
        var epochTicks = epoch.Ticks;
        // A tick is 100 ns, so 10000 ticks make a millisecond; quotient truncates, for example
        // 25,000 ticks past the epoch give 2.
        var millis = Numbers.quotient(
            DateTime.UtcNow.Ticks - epochTicks
            ,
            10000L
        );
        return millis;
    }

    public override object invoke()
    {
        return invokeTyped();
    }

    public override bool HasArity(int @as)
    {
        if (@as != 0)
            return false;
        return true;
    }

    internal static Var MinusVar;
}
