// Replacement for ClojureCLR's clojure.lang: ExceptionInfo, an exception carrying a data map.
using System;

namespace clojure.lang
{
    public class ExceptionInfo : Exception
    {
        public readonly IPersistentMap data;

        public ExceptionInfo(string message, IPersistentMap data) : this(message, data, null) { }

        public ExceptionInfo(string message, IPersistentMap data, Exception inner) : base(message, inner)
        {
            this.data = data ?? throw new ArgumentException("Additional data must be non-nil.");
        }

        public IPersistentMap getData() => data;

        public override string ToString() => "clojure.lang.ExceptionInfo: " + Message + " " + RT.printString(data);
    }
}
