// The pages wait on timers and a shared in-process stand-in; one test at a time keeps them steady.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
