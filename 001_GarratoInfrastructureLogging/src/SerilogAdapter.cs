/*
 * Turns a LogConfiguration into a Serilog LoggerConfiguration, which the caller still has to build
 * into a logger. A console sink is always added, and the minimum level comes from the
 * configuration. File and Windows event log sinks are added only when they are enabled. For the
 * file sink, environment variables in the path are expanded, a missing log folder is created, and
 * the folder is then probed by creating a temporary file.
 */
using System;
using System.Diagnostics;
using System.IO;
using Serilog;
using Serilog.Events;

namespace Garrato.Infrastructure.Logging
{
    public static class SerilogAdapter
    {
        public static LoggerConfiguration Configure(LogConfiguration logConfiguration)
        {
            var configuration = new LoggerConfiguration();

            configuration.WriteTo.LiterateConsole(LogEventLevel.Verbose);

            // Maps the library's own LogLevel onto Serilog's global minimum. Any value outside the
            // six named cases throws ArgumentOutOfRangeException.
            switch (logConfiguration.LogLevel)
            {
                case LogLevel.Verbose:
                    configuration.MinimumLevel.Verbose();
                    break;
                case LogLevel.Debug:
                    configuration.MinimumLevel.Debug();
                    break;
                case LogLevel.Information:
                    configuration.MinimumLevel.Information();
                    break;
                case LogLevel.Warning:
                    configuration.MinimumLevel.Warning();
                    break;
                case LogLevel.Error:
                    configuration.MinimumLevel.Error();
                    break;
                case LogLevel.Fatal:
                    configuration.MinimumLevel.Fatal();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // A file log with no path set writes no file.
            if (logConfiguration.FileLog != null && logConfiguration.FileLog.Enabled &&
                !string.IsNullOrEmpty(logConfiguration.FileLog.FilePath))
            {
                // The expanded path is written back into the caller's configuration, so
                // LogDirectory and the sink below both see the expanded form.
                logConfiguration.FileLog.FilePath =
                    Environment.ExpandEnvironmentVariables(logConfiguration.FileLog.FilePath);

                var directory = logConfiguration.FileLog.LogDirectory;
                // A bare file name gives the current folder ".", which needs no folder creation.
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // The size limit of 1073741824 bytes is 2^30, that is 1 GiB; 31 files are
                // retained, and shared allows other processes to write to the same file.
                configuration.WriteTo.DateFormatPath(logConfiguration.FileLog.FilePath, LogEventLevel.Verbose,
                    "{Timestamp:yyyy-MM-dd HH:mm:ss.fff zzz} [{Level}] {Message}{NewLine}{Exception}",
                    fileSizeLimitBytes: 1073741824L, retainedFileCountLimit: 31, shared: true);

                // This check runs after the sink is registered and only prints a console message,
                // so configuration still succeeds for an unwritable folder.
                if (!IsFolderWritable(directory))
                {
                    Console.WriteLine($"Specified file log folder {directory} is not writable");
                }
            }

            if (logConfiguration.WindowEventLog != null && logConfiguration.WindowEventLog.Enabled)
            {
                // ErrorsOnly maps to Error and ErrorsAndWarnings to Warning; any other value keeps
                // Information.
                var level = LogEventLevel.Information;
                switch (logConfiguration.WindowEventLog.LogLevel)
                {
                    case WindowsEventLogLevel.ErrorsOnly:
                        level = LogEventLevel.Error;
                        break;
                    case WindowsEventLogLevel.ErrorsAndWarnings:
                        level = LogEventLevel.Warning;
                        break;
                }

                configuration.WriteTo.EventLog(logConfiguration.WindowEventLog.SourceName, restrictedToMinimumLevel: level);
            }

            return configuration;
        }

        /// <summary>
        /// Creates a randomly named file with a 1-byte buffer and DeleteOnClose, so the probe
        /// removes itself; any exception, including a missing folder, yields false.
        /// </summary>
        public static bool IsFolderWritable(string folder)
        {
            try
            {
                using (File.Create(Path.Combine(folder, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                {
                }
                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
