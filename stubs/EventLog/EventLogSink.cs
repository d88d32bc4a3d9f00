// Stand-in for the Serilog.Sinks.EventLog package, which is not served here: the one extension
// the project calls, writing each event through System.Diagnostics.EventLog.WriteEntry. Under
// Mono, MONO_EVENTLOG_TYPE=local:<folder> keeps the entries as files that can be read back.
using System.Diagnostics;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Serilog
{
    public static class LoggerConfigurationEventLogExtensions
    {
        public static LoggerConfiguration EventLog(this LoggerSinkConfiguration loggerConfiguration, string source,
            LogEventLevel restrictedToMinimumLevel = LogEventLevel.Verbose)
        {
            return loggerConfiguration.Sink(new EventLogSink(source), restrictedToMinimumLevel);
        }
    }

    public class EventLogSink : ILogEventSink
    {
        private readonly string _source;

        public EventLogSink(string source)
        {
            _source = source;
        }

        public void Emit(LogEvent logEvent)
        {
            var type = logEvent.Level >= LogEventLevel.Error ? EventLogEntryType.Error
                : logEvent.Level == LogEventLevel.Warning ? EventLogEntryType.Warning
                : EventLogEntryType.Information;
            var message = logEvent.RenderMessage();
            if (logEvent.Exception != null)
            {
                message += "\n" + logEvent.Exception;
            }

            System.Diagnostics.EventLog.WriteEntry(_source, message, type);
        }
    }
}
