// Replacement for ClojureCLR's clojure.lang: Murmur3 hashing and Util (Clojure equality, hashing, ordering).
using System;
using System.Collections;

namespace clojure.lang
{
    // Murmur3 32-bit, bit-exact with Clojure's hasheq of strings, numbers and collections.
    public static class Murmur3
    {
        /// <summary>
        /// Murmur3 mixes 32-bit blocks and finishes with the length, which is how the int, long,
        /// string and collection hashes are built. Util's equality, hashing and ordering go through
        /// Numbers first, so numbers of different types can compare equal and hash alike.
        /// </summary>
        const int Seed = 0;
        const uint C1 = 0xcc9e2d51, C2 = 0x1b873593;

        static uint MixK1(uint k1) { k1 *= C1; k1 = (k1 << 15) | (k1 >> 17); return k1 * C2; }
        static uint MixH1(uint h1, uint k1) { h1 ^= k1; h1 = (h1 << 13) | (h1 >> 19); return h1 * 5 + 0xe6546b64; }

        static int Fmix(uint h1, int length)
        {
            h1 ^= (uint)length;
            h1 ^= h1 >> 16; h1 *= 0x85ebca6b;
            h1 ^= h1 >> 13; h1 *= 0xc2b2ae35;
            h1 ^= h1 >> 16;
            return (int)h1;
        }

        public static int hashInt(int input)
        {
            if (input == 0) return 0;
            return Fmix(MixH1(Seed, MixK1((uint)input)), 4);
        }

        public static int hashLong(long input)
        {
            if (input == 0) return 0;
            uint h1 = MixH1(Seed, MixK1((uint)input));
            h1 = MixH1(h1, MixK1((uint)((ulong)input >> 32)));
            return Fmix(h1, 8);
        }

        // Hashes the UTF-16 code units two at a time, as Clojure's hashUnencodedChars.
        public static int HashString(string input)
        {
            uint h1 = Seed;
            for (int i = 1; i < input.Length; i += 2)
                h1 = MixH1(h1, MixK1((uint)(input[i - 1] | (input[i] << 16))));
            if ((input.Length & 1) == 1)
                h1 ^= MixK1(input[input.Length - 1]);
            return Fmix(h1, 2 * input.Length);
        }

        public static int mixCollHash(int hash, int count) => Fmix(MixH1(Seed, MixK1((uint)hash)), count);

        public static int hashOrdered(IEnumerable xs)
        {
            int n = 0, hash = 1;
            foreach (object x in xs) { hash = 31 * hash + Util.hasheq(x); n++; }
            return mixCollHash(hash, n);
        }

        public static int hashUnordered(IEnumerable xs)
        {
            int n = 0, hash = 0;
            foreach (object x in xs) { hash += Util.hasheq(x); n++; }
            return mixCollHash(hash, n);
        }
    }

    public static class Util
    {
        public static bool identical(object k1, object k2)
        {
            if (k1 is ValueType) return k1.Equals(k2);
            return ReferenceEquals(k1, k2);
        }

        public static bool equiv(object k1, object k2)
        {
            if (ReferenceEquals(k1, k2)) return true;
            if (k1 == null || k2 == null) return false;
            if (Numbers.IsNumber(k1) && Numbers.IsNumber(k2)) return Numbers.equal(k1, k2);
            if (k1 is IPersistentCollection c1) return c1.equiv(k2);
            if (k2 is IPersistentCollection c2) return c2.equiv(k1);
            return k1.Equals(k2);
        }

        public static bool equiv(long k1, long k2) => k1 == k2;
        public static bool equiv(object k1, long k2) => equiv(k1, (object)k2);
        public static bool equiv(long k1, object k2) => equiv((object)k1, k2);

        // .Equals on the runtime's collections already follows equiv, so one rule serves both.
        public static bool equals(object k1, object k2) => equiv(k1, k2);

        public static int hasheq(object o)
        {
            switch (o)
            {
                case null: return 0;
                case IHashEq h: return h.hasheq();
                case string s: return Murmur3.HashString(s);
                case bool b: return b ? 1231 : 1237;
                case char c: return c;
            }
            if (Numbers.IsNumber(o)) return Numbers.hasheq(o);
            return o.GetHashCode();
        }

        /// <summary>
        /// In this stub, strings, booleans, chars and numbers hash through hasheq, unlike
        /// ClojureCLR's Util.hash, which returns GetHashCode for every non-null value.
        /// </summary>
        public static int hash(object o)
        {
            if (o == null) return 0;
            if (o is string || o is bool || o is char || Numbers.IsNumber(o)) return hasheq(o);
            return o.GetHashCode();
        }

        public static int hashCombine(int seed, int hash)
        {
            seed ^= (int)(hash + 0x9e3779b9 + (seed << 6) + (seed >> 2));
            return seed;
        }

        public static bool isInteger(object x) => Numbers.IsInteger(x);

        public static int compare(object k1, object k2)
        {
            if (ReferenceEquals(k1, k2)) return 0;
            if (k1 == null) return -1;
            if (k2 == null) return 1;
            if (Numbers.IsNumber(k1) && Numbers.IsNumber(k2)) return Numbers.compare(k1, k2);
            if (k1 is string s1 && k2 is string s2) return Math.Sign(string.CompareOrdinal(s1, s2));
            if (k1 is IComparable c) return c.CompareTo(k2);
            throw new InvalidCastException("Cannot compare " + k1.GetType().FullName + " with " + k2.GetType().FullName);
        }
    }
}
