using Xunit;

// The engine's statics (PlayerPrefs, the console) and Steam's state are shared by the tests.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
