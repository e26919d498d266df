using Xunit;

// The program keeps its memories in static members, which the tests share: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
