using System;
using clojure.lang;

namespace norsavel.poker_utils.combination.onmap
{
    /// <summary>
    /// An onmap: a multiset of card nums. rm maps each num to its count, om maps each count to the
    /// set of nums occurring that many times, and sorted is the reducing fn (acc num) that inserts a
    /// num into a vector in this onmap's num order. Two onmaps are equal when their counts are.
    /// </summary>
    public class OnmapDefault : Onmap, IHashEq
    {
        public readonly object sorted;
        public readonly object rm;
        public readonly object om;

        public OnmapDefault(object sorted, object rm, object om)
        {
            this.sorted = sorted;
            this.rm = rm;
            this.om = om;
        }

        static object Move(object om, object num, long from, long to)
        {
            if (from > 0)
            {
                var nums = ((IPersistentSet)RT.get(om, from)).disjoin(num);
                om = nums.count() == 0 ? RT.dissoc(om, from) : RT.assoc(om, from, nums);
            }
            return to > 0 ? RT.assoc(om, to, RT.conj((IPersistentCollection)RT.get(om, to, PersistentHashSet.EMPTY), num)) : om;
        }

        public object _add(object num)
        {
            long n = RT.longCast(RT.get(rm, num, 0L));
            return new OnmapDefault(sorted, RT.assoc(rm, num, n + 1), Move(om, num, n, n + 1));
        }

        public object _remove(object num)
        {
            long n = RT.longCast(RT.get(rm, num, 0L));
            if (n == 0) return this;
            return new OnmapDefault(sorted, n == 1 ? RT.dissoc(rm, num) : RT.assoc(rm, num, n - 1), Move(om, num, n, n - 1));
        }

        object SortedNums(object nums)
        {
            object acc = null;
            for (ISeq s = RT.seq(nums); s != null; s = s.next()) acc = _sorted(acc, s.first());
            return acc;
        }

        /// <summary>
        /// Every num as many times as it occurs, in this onmap's num order.
        /// </summary>
        public object _to_vec()
        {
            IPersistentVector v = PersistentVector.EMPTY;
            for (ISeq s = RT.seq(SortedNums(RT.keys(rm))); s != null; s = s.next())
                for (long i = RT.longCast(RT.get(rm, s.first())); i > 0; i--) v = v.cons(s.first());
            return v;
        }

        public object _occurrences() => RT.keys(om);

        public object _nums_equal(object n) => SortedNums(RT.get(om, n));

        public object _sorted(object acc, object num) => ((IFn)sorted).invoke(acc, num);

        public object _highest_num() => RT.peek(SortedNums(RT.keys(rm)));

        public int hasheq() => Util.hasheq(rm);

        public override int GetHashCode() => hasheq();

        public override bool Equals(object other) => other is OnmapDefault o && Util.equiv(rm, o.rm);

        public override string ToString() => "#onmap " + RT.printString(rm);
    }
}
