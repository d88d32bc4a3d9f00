/*
 * Builds loggers through SerilogAdapter.Configure from LogConfiguration objects, and checks what
 * reaches a log file or Mono's local event log. Each test disposes its logger before reading, so
 * the output is flushed and the file closed first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Garrato.Infrastructure.Logging;
using Serilog;
using Xunit;

namespace Garrato.Tests
{
    /// <summary>
    /// The replicator's logging as SerilogAdapter configures it.
    /// </summary>
    public class LoggingTests
    {
        /// <summary>
        /// The folder is not created here. The first test relies on the adapter creating the
        /// missing folders; the second creates the folder itself.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        [Fact]
        public void DatedFileInANewFolderGetsTheGlobalLevelAndAbove()
        {
            var configuration = new LogConfiguration { LogLevel = LogLevel.Warning };
            // Both date placeholders expand, so the file is named app-yyyyMMdd.log for today. The
            // "new" folder does not exist beforehand.
            configuration.FileLog.FilePath = Path.Combine(_folder, "new", "app-{date:format=yyyy}{date:format=MMdd}.log");

            using (var logger = SerilogAdapter.Configure(configuration).CreateLogger())
            {
                logger.Information("dropped");
                logger.Warning("kept {Count}", 1);
            }

            // Uses local time, matching how the file name is expected to be built.
            var lines = File.ReadAllLines(Path.Combine(_folder, "new", $"app-{DateTime.Now:yyyyMMdd}.log"));
            // Only the Warning line is written. It has a millisecond timestamp with a UTC offset,
            // the level in brackets, and the rendered message with 1 in place of {Count}.
            Assert.Matches(@"^\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3} [+-]\d\d:\d\d \[Warning\] kept 1$", Assert.Single(lines));
        }

        [Fact]
        public void BareFileNameIsWrittenInTheCurrentFolder()
        {
            var configuration = new LogConfiguration();
            // A name with no folder is resolved against the current working directory.
            configuration.FileLog.FilePath = "app.log";
            var current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Directory.CreateDirectory(_folder).FullName;
            try
            {
                using (var logger = SerilogAdapter.Configure(configuration).CreateLogger())
                {
                    // The default level lets Information through.
                    logger.Information("kept");
                }

                Assert.EndsWith("[Information] kept", Assert.Single(File.ReadAllLines(Path.Combine(_folder, "app.log"))));
            }
            finally
            {
                // Restored because the working directory is process-wide.
                Environment.CurrentDirectory = current;
            }
        }

        [Theory]
        [InlineData(WindowsEventLogLevel.ErrorsOnly, "Error")]
        [InlineData(WindowsEventLogLevel.ErrorsAndWarnings, "Warning,Error")]
        [InlineData(WindowsEventLogLevel.All, "Information,Warning,Error")]
        public void EventLogGetsEventsFromItsLevel(WindowsEventLogLevel level, string expected)
        {
            // Mono keeps a local event log as files in this folder.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + _folder);
            // The global level is Verbose, so only the event-log level filters. Debug still never
            // reaches the event log, even at All.
            var configuration = new LogConfiguration { LogLevel = LogLevel.Verbose };
            // File output is turned off so that the event log is the only sink.
            configuration.FileLog.Enabled = false;
            configuration.WindowEventLog.Enabled = true;
            configuration.WindowEventLog.LogLevel = level;

            using (var logger = SerilogAdapter.Configure(configuration).CreateLogger())
            {
                logger.Debug("debug");
                logger.Information("information");
                logger.Warning("warning");
                logger.Error("error");
            }

            using (var eventLog = new EventLog("Application"))
            {
                // Only entries from the Garrato source are counted. Each case has a new folder, so
                // earlier cases do not add entries.
                var entries = eventLog.Entries.Cast<EventLogEntry>().Where(entry => entry.Source == "Garrato");
                Assert.Equal(expected, string.Join(",", entries.Select(entry => entry.EntryType)));
            }
        }

        [Fact]
        public void UndefinedLogLevelStopsConfiguration()
        {
            // Configure itself throws on an undefined level, before any logger is created.
            Assert.Throws<ArgumentOutOfRangeException>(() => SerilogAdapter.Configure(new LogConfiguration { LogLevel = (LogLevel)6 }));
        }
    }
}
