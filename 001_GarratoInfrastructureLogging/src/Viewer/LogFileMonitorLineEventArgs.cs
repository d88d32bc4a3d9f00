/*
 * Carries the text passed with each LogFileMonitor OnLine event.
 */
using System;

namespace Garrato.Infrastructure.Logging.Viewer
{
    public class LogFileMonitorLineEventArgs : EventArgs
    {
        public string Line { get; set; }
    }
}
