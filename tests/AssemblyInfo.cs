// The WinForms tests (016, 022, 015) share one display and Mono's WinForms state: run the tests one
// collection at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
