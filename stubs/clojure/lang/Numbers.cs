// Replacement for ClojureCLR's clojure.lang: Numbers (the arithmetic and comparisons used) and Ratio.
using System;
using System.Globalization;
using System.Numerics;

namespace clojure.lang
{
    public sealed class Ratio : IComparable, IHashEq
    {
        public readonly BigInteger numerator;
        public readonly BigInteger denominator;

        public Ratio(BigInteger numerator, BigInteger denominator)
        {
            this.numerator = numerator;
            this.denominator = denominator;
        }

        public double ToDouble() => (double)numerator / (double)denominator;
        public BigInteger BigIntegerValue() => BigInteger.Divide(numerator, denominator);

        public override bool Equals(object obj) =>
            obj is Ratio r && r.numerator == numerator && r.denominator == denominator;
        public override int GetHashCode() => numerator.GetHashCode() ^ denominator.GetHashCode();
        public int hasheq() => GetHashCode();
        public override string ToString() =>
            numerator.ToString(CultureInfo.InvariantCulture) + "/" + denominator.ToString(CultureInfo.InvariantCulture);
        public int CompareTo(object obj) => Numbers.compare(this, obj);
    }

    public static class Numbers
    {
        enum Cat { Long, Big, Ratio, Decimal, Double }

        public static bool IsNumber(object x) =>
            x is long || x is int || x is double || x is short || x is byte || x is sbyte || x is ushort
            || x is uint || x is ulong || x is float || x is decimal || x is BigInteger || x is Ratio;

        public static bool IsInteger(object x) =>
            x is long || x is int || x is short || x is byte || x is sbyte || x is ushort || x is uint || x is ulong || x is BigInteger;

        static Cat CatOf(object x)
        {
            switch (x)
            {
                case double _: case float _: return Cat.Double;
                case Ratio _: return Cat.Ratio;
                case decimal _: return Cat.Decimal;
                case BigInteger _: return Cat.Big;
                case ulong u: return u > long.MaxValue ? Cat.Big : Cat.Long;
                case null: throw new NullReferenceException("Arithmetic on nil");
            }
            if (!IsNumber(x)) throw new InvalidCastException(x.GetType().FullName + " is not a number");
            return Cat.Long;
        }

        static Cat Join(object x, object y) => (Cat)Math.Max((int)CatOf(x), (int)CatOf(y));

        internal static long ToLong(object x) => x is long l ? l : Convert.ToInt64(x is Ratio r ? (object)r.BigIntegerValue() : x, CultureInfo.InvariantCulture);
        internal static double ToDouble(object x) => x is Ratio r ? r.ToDouble() : x is BigInteger b ? (double)b : Convert.ToDouble(x, CultureInfo.InvariantCulture);
        static decimal ToDecimal(object x) => x is Ratio r ? (decimal)r.numerator / (decimal)r.denominator : x is BigInteger b ? (decimal)b : Convert.ToDecimal(x, CultureInfo.InvariantCulture);

        static BigInteger ToBig(object x) => x switch
        {
            BigInteger b => b,
            ulong u => new BigInteger(u),
            Ratio r => r.BigIntegerValue(),
            _ => new BigInteger(ToLong(x)),
        };

        static Ratio ToRatio(object x) => x is Ratio r ? r : new Ratio(ToBig(x), BigInteger.One);

        /// <summary>
        /// Results that fit a long always come back as a long, so arithmetic on a BigInteger that
        /// lands in long range drops to a long: adding 1 to a BigInteger 1 gives the long 2 in this
        /// stub, while Clojure keeps the big type and gives 2N.
        /// </summary>
        static object Normalize(BigInteger b) => b >= long.MinValue && b <= long.MaxValue ? (object)(long)b : b;

        static object MakeRatio(BigInteger n, BigInteger d)
        {
            if (d.IsZero) throw new ArithmeticException("Divide by zero");
            BigInteger g = BigInteger.GreatestCommonDivisor(n, d);
            if (d.Sign < 0) g = -g;
            n /= g; d /= g;
            return d.IsOne ? Normalize(n) : new Ratio(n, d);
        }

        public static object add(object x, object y)
        {
            switch (Join(x, y))
            {
                case Cat.Long: return add(ToLong(x), ToLong(y));
                case Cat.Big: return Normalize(ToBig(x) + ToBig(y));
                case Cat.Ratio:
                    Ratio a = ToRatio(x), b = ToRatio(y);
                    return MakeRatio(a.numerator * b.denominator + b.numerator * a.denominator, a.denominator * b.denominator);
                case Cat.Decimal: return ToDecimal(x) + ToDecimal(y);
                default: return ToDouble(x) + ToDouble(y);
            }
        }

        public static object minus(object x, object y)
        {
            switch (Join(x, y))
            {
                case Cat.Long: return minus(ToLong(x), ToLong(y));
                case Cat.Big: return Normalize(ToBig(x) - ToBig(y));
                case Cat.Ratio:
                    Ratio a = ToRatio(x), b = ToRatio(y);
                    return MakeRatio(a.numerator * b.denominator - b.numerator * a.denominator, a.denominator * b.denominator);
                case Cat.Decimal: return ToDecimal(x) - ToDecimal(y);
                default: return ToDouble(x) - ToDouble(y);
            }
        }

        public static object minus(object x) => minus(0L, x);

        public static object multiply(object x, object y)
        {
            switch (Join(x, y))
            {
                case Cat.Long: return multiply(ToLong(x), ToLong(y));
                case Cat.Big: return Normalize(ToBig(x) * ToBig(y));
                case Cat.Ratio:
                    Ratio a = ToRatio(x), b = ToRatio(y);
                    return MakeRatio(a.numerator * b.numerator, a.denominator * b.denominator);
                case Cat.Decimal: return ToDecimal(x) * ToDecimal(y);
                default: return ToDouble(x) * ToDouble(y);
            }
        }

        // Integer division that does not come out even gives a Ratio.
        public static object divide(object x, object y)
        {
            switch (Join(x, y))
            {
                case Cat.Long: case Cat.Big: case Cat.Ratio:
                    Ratio a = ToRatio(x), b = ToRatio(y);
                    if (b.numerator.IsZero) throw new ArithmeticException("Divide by zero");
                    return MakeRatio(a.numerator * b.denominator, a.denominator * b.numerator);
                case Cat.Decimal:
                    if (ToDecimal(y) == 0) throw new ArithmeticException("Divide by zero");
                    return ToDecimal(x) / ToDecimal(y);
                default: return ToDouble(x) / ToDouble(y);
            }
        }

        public static object quotient(object x, object y)
        {
            if (isZero(y)) throw new ArithmeticException("Divide by zero");
            switch (Join(x, y))
            {
                case Cat.Long: return quotient(ToLong(x), ToLong(y));
                case Cat.Big: case Cat.Ratio: { object q = divide(x, y); return q is Ratio r ? Normalize(r.BigIntegerValue()) : q; }
                case Cat.Decimal: return decimal.Truncate(ToDecimal(x) / ToDecimal(y));
                default: return Math.Truncate(ToDouble(x) / ToDouble(y));
            }
        }

        public static object remainder(object x, object y)
        {
            if (isZero(y)) throw new ArithmeticException("Divide by zero");
            switch (Join(x, y))
            {
                case Cat.Long: return ToLong(x) % ToLong(y);
                case Cat.Big: return Normalize(BigInteger.Remainder(ToBig(x), ToBig(y)));
                case Cat.Double: { double a = ToDouble(x), b = ToDouble(y); return a - b * Math.Truncate(a / b); }
                default: return minus(x, multiply(quotient(x, y), y));
            }
        }

        public static long add(long x, long y) => checked(x + y);
        public static long minus(long x, long y) => checked(x - y);
        public static long multiply(long x, long y) => checked(x * y);
        public static object divide(long x, long y) => divide((object)x, y);
        public static long quotient(long x, long y) => y == 0 ? throw new ArithmeticException("Divide by zero") : x / y;
        public static long remainder(long x, long y) => y == 0 ? throw new ArithmeticException("Divide by zero") : x % y;
        public static object add(long x, object y) => add((object)x, y);
        public static object add(object x, long y) => add(x, (object)y);
        public static object minus(long x, object y) => minus((object)x, y);
        public static object minus(object x, long y) => minus(x, (object)y);
        public static object multiply(long x, object y) => multiply((object)x, y);
        public static object multiply(object x, long y) => multiply(x, (object)y);
        public static object divide(long x, object y) => divide((object)x, y);
        public static object divide(object x, long y) => divide(x, (object)y);
        public static object quotient(long x, object y) => quotient((object)x, y);
        public static object quotient(object x, long y) => quotient(x, (object)y);
        public static object remainder(long x, object y) => remainder((object)x, y);
        public static object remainder(object x, long y) => remainder(x, (object)y);

        public static object inc(object x) => add(x, 1L);
        public static object dec(object x) => minus(x, 1L);
        public static long inc(long x) => checked(x + 1);
        public static long dec(long x) => checked(x - 1);

        public static int compare(object x, object y)
        {
            switch (Join(x, y))
            {
                case Cat.Long: return ToLong(x).CompareTo(ToLong(y));
                case Cat.Big: return ToBig(x).CompareTo(ToBig(y));
                case Cat.Ratio:
                    Ratio a = ToRatio(x), b = ToRatio(y);
                    return (a.numerator * b.denominator).CompareTo(b.numerator * a.denominator);
                case Cat.Decimal: return ToDecimal(x).CompareTo(ToDecimal(y));
                default: return ToDouble(x).CompareTo(ToDouble(y));
            }
        }

        static bool HasNaN(object x, object y) => x is double dx && double.IsNaN(dx) || y is double dy && double.IsNaN(dy)
            || x is float fx && float.IsNaN(fx) || y is float fy && float.IsNaN(fy);

        public static bool lt(object x, object y) => !HasNaN(x, y) && compare(x, y) < 0;
        public static bool lte(object x, object y) => !HasNaN(x, y) && compare(x, y) <= 0;
        public static bool gt(object x, object y) => !HasNaN(x, y) && compare(x, y) > 0;
        public static bool gte(object x, object y) => !HasNaN(x, y) && compare(x, y) >= 0;
        public static bool equiv(object x, object y) => !HasNaN(x, y) && compare(x, y) == 0;
        public static bool lt(long x, long y) => x < y;
        public static bool lte(long x, long y) => x <= y;
        public static bool gt(long x, long y) => x > y;
        public static bool gte(long x, long y) => x >= y;
        public static bool equiv(long x, long y) => x == y;
        public static bool lt(long x, object y) => lt((object)x, y);
        public static bool lte(long x, object y) => lte((object)x, y);
        public static bool gt(long x, object y) => gt((object)x, y);
        public static bool gte(long x, object y) => gte((object)x, y);
        public static bool equiv(long x, object y) => equiv((object)x, y);
        public static bool lt(object x, long y) => lt(x, (object)y);
        public static bool lte(object x, long y) => lte(x, (object)y);
        public static bool gt(object x, long y) => gt(x, (object)y);
        public static bool gte(object x, long y) => gte(x, (object)y);
        public static bool equiv(object x, long y) => equiv(x, (object)y);

        // Clojure's = on numbers: equal only within the same category (integers, doubles, ratios, decimals).
        public static bool equal(object x, object y)
        {
            Cat cx = CatOf(x), cy = CatOf(y);
            if (cx == Cat.Big) cx = Cat.Long;
            if (cy == Cat.Big) cy = Cat.Long;
            return cx == cy && equiv(x, y);
        }

        public static int hasheq(object x)
        {
            switch (CatOf(x))
            {
                case Cat.Long: return Murmur3.hashLong(ToLong(x));
                case Cat.Big:
                    BigInteger b = (BigInteger)(x is ulong u ? new BigInteger(u) : x);
                    return b >= long.MinValue && b <= long.MaxValue ? Murmur3.hashLong((long)b) : b.GetHashCode();
                case Cat.Double:
                    double d = ToDouble(x);
                    if (d == 0.0) return 0;
                    long bits = BitConverter.DoubleToInt64Bits(d);
                    return (int)(bits ^ (long)((ulong)bits >> 32));
                default: return x.GetHashCode();
            }
        }

        public static bool isZero(object x) => compare(x, 0L) == 0;
        public static bool isPos(object x) => compare(x, 0L) > 0;
        public static bool isNeg(object x) => compare(x, 0L) < 0;
        public static bool isZero(long x) => x == 0;
        public static bool isPos(long x) => x > 0;
        public static bool isNeg(long x) => x < 0;

        public static long xor(long x, long y) => x ^ y;
        public static long xor(object x, long y) => ToLong(x) ^ y;
        public static long xor(long x, object y) => x ^ ToLong(y);
        public static long xor(object x, object y) => ToLong(x) ^ ToLong(y);

        public static object min(object x, object y)
        {
            if (x is double dx && double.IsNaN(dx)) return x;
            if (y is double dy && double.IsNaN(dy)) return y;
            return lte(x, y) ? x : y;
        }

        public static object max(object x, object y)
        {
            if (x is double dx && double.IsNaN(dx)) return x;
            if (y is double dy && double.IsNaN(dy)) return y;
            return gte(x, y) ? x : y;
        }

        public static long min(long x, long y) => Math.Min(x, y);
        public static long max(long x, long y) => Math.Max(x, y);
    }
}
