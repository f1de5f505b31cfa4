// Replacement for Robertluo.Edn's Keyword: an EDN keyword's optional namespace and its name.
using System;

namespace Robertluo
{
    public sealed class Keyword : IEquatable<Keyword>, IComparable<Keyword>, IComparable
    {
        /// <summary>
        /// A null namespace makes a plain keyword such as :name.
        /// </summary>
        public Keyword(string ns, string name)
        {
            Ns = ns;
            Name = name;
        }

        public string Ns { get; }
        public string Name { get; }

        /// <summary>
        /// A keyword without a namespace sorts first, then namespaces and names compare ordinally.
        /// </summary>
        public int CompareTo(Keyword other)
        {
            if (other is null) return 1;
            if (Ns == null || other.Ns == null)
            {
                if (Ns != other.Ns) return Ns == null ? -1 : 1;
            }
            else
            {
                var byNs = string.CompareOrdinal(Ns, other.Ns);
                if (byNs != 0) return byNs;
            }
            return string.CompareOrdinal(Name, other.Name);
        }

        public int CompareTo(object obj) => CompareTo(obj as Keyword);
        public bool Equals(Keyword other) => other is not null && Ns == other.Ns && Name == other.Name;
        public override bool Equals(object obj) => Equals(obj as Keyword);
        public override int GetHashCode() => HashCode.Combine(Ns, Name);
        public override string ToString() => Ns == null ? ":" + Name : ":" + Ns + "/" + Name;
    }
}
