using Xunit;

// The Unity stand-in keeps the engine's state in statics, as Unity does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
