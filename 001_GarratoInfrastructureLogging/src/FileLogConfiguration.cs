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
            // "C:\logs"; a bare file name gives the current folder ".", and a separator only at
            // index 0 gives that root separator.
            var lastIndexOfAny = FilePath.LastIndexOfAny(new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar });

            if (lastIndexOfAny <= 0)
            {
                return lastIndexOfAny < 0 ? "." : FilePath.Substring(0, 1);
            }

            var directory = FilePath.Substring(0, lastIndexOfAny);

            return directory;
        }
    }
}
