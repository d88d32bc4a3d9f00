using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Garrato.Infrastructure.Logging.Viewer
{
    /// <summary>
    /// Shows the newest *.log file in LogDirectory and follows it as it grows. LogFileMonitor
    /// raises its lines on a timer thread, so they are appended through BeginInvoke, which needs
    /// the control's handle before LogDirectory names a folder.
    /// </summary>
    public class LogViewer : UserControl
    {
        private readonly TextBox _textBox = new TextBox
        {
            Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false,
            MaxLength = 0, BackColor = Color.White, Font = new Font(FontFamily.GenericMonospace, 9F)
        };
        private string _logDirectory;
        private string _logFile;
        private LogFileMonitor _monitor;

        public LogViewer()
        {
            Controls.Add(_textBox);
        }

        /// <summary>
        /// The folder to show, which may hold environment variables. Every set looks again for the
        /// newest log file and starts over only when that is another file.
        /// </summary>
        public string LogDirectory
        {
            get => _logDirectory;
            set
            {
                _logDirectory = value;
                var directory = value == null ? null : new DirectoryInfo(Environment.ExpandEnvironmentVariables(value));
                var newest = directory != null && directory.Exists
                    ? directory.GetFiles("*.log").OrderByDescending(f => f.LastWriteTimeUtc).FirstOrDefault()?.FullName
                    : null;
                if (newest == _logFile)
                {
                    return;
                }

                _monitor?.Stop();
                _monitor = null;
                _logFile = newest;
                _textBox.Clear();
                if (newest == null)
                {
                    return;
                }

                var monitor = new LogFileMonitor(newest);
                // A read already under way when the monitor was replaced is dropped.
                monitor.OnLine += (s, e) => BeginInvoke((Action)(() =>
                {
                    if (s == _monitor)
                    {
                        _textBox.AppendText(e.Line);
                    }
                }));
                _monitor = monitor;
                monitor.Start();
            }
        }

        protected override void Dispose(bool disposing)
        {
            _monitor?.Stop();
            base.Dispose(disposing);
        }
    }
}
