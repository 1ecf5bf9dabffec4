// The repository stand-in reads the file named by the process-wide FACELIFT_REPOSITORY: run the tests one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
