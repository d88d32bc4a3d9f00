namespace Garrato.Infrastructure.Logging
{
    /// <summary>
    /// What the event log sink passes on; All passes Information and above.
    /// </summary>
    public enum WindowsEventLogLevel
    {
        ErrorsOnly,
        ErrorsAndWarnings,
        All
    }
}
