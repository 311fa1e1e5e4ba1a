// The Unity stand-in is one static engine: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
