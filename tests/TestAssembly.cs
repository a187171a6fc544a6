using Xunit;

// WinForms under Mono shares one X connection between its GUI threads: tests that run forms
// (the engine, the editor, the controls) must not run side by side.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
