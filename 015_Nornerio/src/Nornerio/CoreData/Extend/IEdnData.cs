using System;
using System.Collections.Generic;
using System.Linq;
using Robertluo;

namespace Nornerio.CoreData.Extend
{
    /// <summary>Data that goes to the servers as the key-value pairs of an EDN map.</summary>
    public interface IEdnData
    {
        IEnumerable<Tuple<Edn, Edn>> ToEdnKeyValues();
    }

    /// <summary>Key-value pairs given as they are.</summary>
    public class RawEdnKeyValues : IEdnData
    {
        private readonly Tuple<Edn, Edn>[] _keyValues;

        public RawEdnKeyValues(params Tuple<Edn, Edn>[] keyValues)
        {
            _keyValues = keyValues;
        }

        public RawEdnKeyValues(IEnumerable<Tuple<Edn, Edn>> keyValues)
        {
            _keyValues = keyValues.ToArray();
        }

        public IEnumerable<Tuple<Edn, Edn>> ToEdnKeyValues() => _keyValues;
    }
}
