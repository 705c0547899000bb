using Xunit;

// The game keeps its state in singletons and the engine stand-in in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
