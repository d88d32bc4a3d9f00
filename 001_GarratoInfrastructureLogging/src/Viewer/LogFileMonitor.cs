/*
 * Tails a growing text file by polling it on a one-shot timer and raising OnLine with newly
 * appended complete text. Start must run first, since it creates the timer that also serves as the
 * lock object. Each poll reads from the stored offset, keeps a trailing partial line for the next
 * poll, and rearms the timer itself: at 50 ms after new data, and at 200 ms when idle or on error.
 * Stop sets a flag that makes any later poll return without rearming.
 */
using System;
using System.IO;
using System.Timers;

namespace Garrato.Infrastructure.Logging.Viewer
{
    public class LogFileMonitor
    {
        public EventHandler<LogFileMonitorLineEventArgs> OnLine;
        private readonly string _path;
        private Timer _timer;
        /// <summary>
        /// Byte offset in the file up to which text has already been read.
        /// </summary>
        private long _currentSize;
        private bool _isCheckingLog;
        private volatile bool _stopped;

        /// <summary>
        /// Returns true if a check is already under way; otherwise it claims the check and returns
        /// false, and DoneCheckingLog releases it.
        /// </summary>
        protected bool StartCheckingLog()
        {
            lock (_timer)
            {
                if (_isCheckingLog)
                {
                    return true;
                }
                _isCheckingLog = true;
                return false;
            }
        }
        protected void DoneCheckingLog()
        {
            lock (_timer)
            {
                _isCheckingLog = false;
            }
        }

        private readonly char[] _delimiter = new[] {'\r', '\n'};
        private string _buffer = string.Empty;

        public LogFileMonitor(string path)
        {
            _path = path;
        }

        public void Start()
        {
            _currentSize = 0;
            _stopped = false;
            _timer = new Timer(50);
            _timer.Elapsed += CheckLog;
            // The timer fires once per Start, and CheckLog restarts it, so polls never overlap.
            _timer.AutoReset = false;
            _timer.Start();
        }

        private void CheckLog(object s, ElapsedEventArgs e)
        {
            // A poll that was under way when Stop ran may have restarted the timer once more.
            if (_stopped)
            {
                return;
            }

            try
            {
                var fileInfo = new FileInfo(_path);

                var fileSize = fileInfo.Length;
                // When the file has not grown past the stored offset, nothing is read and the
                // slower interval is used.
                if (_currentSize >= fileSize)
                {
                    _timer.Interval = 200;
                    _timer.Start();
                    return;
                }

                using (var fs = File.Open(_path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (var sr = new StreamReader(fs))
                    {
                        sr.BaseStream.Seek(_currentSize, SeekOrigin.Begin);
                        var text = _buffer + sr.ReadToEnd();

                        var pos = text.LastIndexOfAny(_delimiter);
                        // Text after the last CR or LF is held in _buffer and joined to the next
                        // read; the text before it is raised less its final CRLF or LF.
                        if (pos > 0)
                        {
                            _buffer = text.Substring(pos).TrimEnd();
                            // For example, "a\r\nb" gives pos 2, so _buffer becomes "\nb" and the
                            // line raised is "a" plus NewLine.
                            var line = text.Substring(0, text[pos - 1] == '\r' ? pos - 1 : pos) + Environment.NewLine;

                            OnLine?.Invoke(this, new LogFileMonitorLineEventArgs { Line = line });
                        }
                        else
                        {
                            _buffer = text;
                        }

                        // After ReadToEnd the stream sits at the end of the file, which is where
                        // the next poll seeks to.
                        _currentSize = sr.BaseStream.Position;
                    }
                }

                _timer.Interval = 50;
                _timer.Start();
            }
            catch (Exception)
            {
                // A file that does not exist yet or is locked is tried again at the idle interval.
                _timer.Interval = 200;
                _timer.Start();
            }
        }

        public void Stop()
        {
            _stopped = true;
            _timer?.Stop();
        }
    }

}
