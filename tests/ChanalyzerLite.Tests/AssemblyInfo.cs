using Xunit;

// The device manager, file manager and settings are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
