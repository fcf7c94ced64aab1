using Xunit;

// The tests share the terminal stand-in, whose state lasts as long as the process: they run one
// at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
