using Xunit;

// The Unity stand-in and the Clojure runtime hold process-wide state, as their originals do.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
