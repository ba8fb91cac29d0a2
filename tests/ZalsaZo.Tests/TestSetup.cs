using Xunit;

// The ERP stand-in's store is one static store, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
