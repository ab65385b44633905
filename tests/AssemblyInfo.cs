using Xunit;

// The data tests share the registered configuration provider, and the windows share one message loop.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
