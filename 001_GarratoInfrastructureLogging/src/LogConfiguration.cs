/*
 * Groups the minimum level, file log and Windows event log settings; IsDisabled is true only when
 * both sinks are switched off.
 */
namespace Garrato.Infrastructure.Logging
{
    public class LogConfiguration
    {
        public bool IsDisabled()
        {
            return !FileLog.Enabled && !WindowEventLog.Enabled;
        }

        public LogLevel LogLevel { get; set; } = LogLevel.Information;
        public FileLogConfiguration FileLog { get; set; } = new FileLogConfiguration();
        public WindowsEventLogConfiguration WindowEventLog { get; set; } = new WindowsEventLogConfiguration();
    }
}
