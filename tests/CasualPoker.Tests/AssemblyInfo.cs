using Xunit;

// The engine stand-in has one frame loop and static state, as Unity has: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
