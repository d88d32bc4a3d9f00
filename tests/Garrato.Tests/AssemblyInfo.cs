using Xunit;

// Tests set process-wide state (the ProgramData variable, Serilog's global logger), so they run one
// at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
