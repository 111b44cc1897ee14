using Xunit;

// The WinForms tests answer modal dialogs through Application.OpenForms, which every thread
// shares, so test classes run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
