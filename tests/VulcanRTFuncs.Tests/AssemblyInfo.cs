// The runtime's settings (SetExact, SetDateFormat, the nation table, ...) are shared: run the tests one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
