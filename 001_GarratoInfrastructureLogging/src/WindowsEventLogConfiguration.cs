/*
 * Windows event log settings: off by default, errors and warnings level, and a source name
 * excluded from JSON.
 */
using Newtonsoft.Json;

namespace Garrato.Infrastructure.Logging
{
    public class WindowsEventLogConfiguration
    {
        public bool Enabled { get; set; }

        public WindowsEventLogLevel LogLevel { get; set; } = WindowsEventLogLevel.ErrorsAndWarnings;

        [JsonIgnore]
        public string SourceName { get; set; } = "Garrato";
    }
}
