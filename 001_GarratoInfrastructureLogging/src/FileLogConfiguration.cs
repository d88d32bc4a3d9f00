using System;
using System.IO;
using Newtonsoft.Json;

namespace Garrato.Infrastructure.Logging
{
    public class FileLogConfiguration
    {
        public bool Enabled { get; set; } = true;

        public string FilePath { get; set; }

        [JsonIgnore]
        public string LogDirectory => GetLogDirectory();

        public bool LogLatestReplicationRequest { get; set; } = true;

        private string GetLogDirectory()
        {
            // Takes everything before the last slash or backslash, so "C:\logs\app.log" gives
            // "C:\logs"; with no separator, or one only at index 0, the whole path is returned.
            var lastIndexOfAny = FilePath.LastIndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });

            if (lastIndexOfAny <= 0)
            {
                return FilePath;
            }

            var directory = FilePath.Substring(0, lastIndexOfAny);

            return directory;
        }
    }
}
