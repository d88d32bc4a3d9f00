using System;
using System.Text.RegularExpressions;
using Serilog;
using Serilog.Configuration;
using Serilog.Events;

namespace Garrato.Infrastructure.Logging
{
    public static class DateFormatPathExtensions
    {
        private static readonly Regex DatePattern = new Regex(@"\{date:format=([^}]*)\}");

        /// <summary>
        /// Writes to the file whose path has each "{date:format=F}" replaced with today's date
        /// formatted by F, e.g. "replicator-{date:format=yyyy}.log" gives "replicator-2024.log".
        /// </summary>
        public static LoggerConfiguration DateFormatPath(this LoggerSinkConfiguration sinkConfiguration, string path,
            LogEventLevel restrictedToMinimumLevel, string outputTemplate, long? fileSizeLimitBytes = null,
            int? retainedFileCountLimit = null, bool shared = false)
        {
            var today = DateTime.Now;
            var datedPath = DatePattern.Replace(path, match => today.ToString(match.Groups[1].Value));

            return sinkConfiguration.File(datedPath, restrictedToMinimumLevel, outputTemplate,
                fileSizeLimitBytes: fileSizeLimitBytes, shared: shared, retainedFileCountLimit: retainedFileCountLimit);
        }
    }
}
