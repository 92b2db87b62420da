using Xunit;

// Mono's WinForms is not safe for forms used from several test threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
