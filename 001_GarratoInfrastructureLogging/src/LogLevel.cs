namespace Garrato.Infrastructure.Logging
{
    /// <summary>
    /// Global log level, from the most verbose to the most severe.
    /// </summary>
    public enum LogLevel
    {
        Verbose,
        Debug,
        Information,
        Warning,
        Error,
        Fatal
    }
}
