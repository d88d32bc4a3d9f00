/*
 * Exercises the logging dialog, the log viewer and LogFileMonitor with real files in a fresh temp
 * folder per test. The dialog test edits every control from its Shown event and checks that the
 * configuration object changes only when OK is pressed. The viewer test points LogViewer at the
 * folder through an environment variable, and checks that it shows the newest log file and lines
 * appended to it. The monitor tests check what text a single OnLine event carries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Garrato.Infrastructure.Logging;
using Garrato.Infrastructure.Logging.Dialogs;
using Garrato.Infrastructure.Logging.Viewer;
using Xunit;

namespace Garrato.Tests
{
    /// <summary>
    /// The control panel's logging pieces: the configuration dialog, the log viewer and the file
    /// monitor under it.
    /// </summary>
    public class LoggingViewerTests
    {
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DialogKeepsTheEditsOnlyOnOk(bool ok)
        {
            var configuration = new LogConfiguration();
            // The file path is the only non-default value, so the Cancel case shows the defaults
            // next to it.
            configuration.FileLog.FilePath = @"%ProgramData%\Logs\replicator.log";
            var result = DialogResult.None;

            Ui.Run(() =>
            {
                using (var dialog = new LogConfigurationDialog(configuration))
                {
                    // ShowDialog blocks until the dialog closes, so the edits are made from Shown,
                    // once the dialog is on screen.
                    dialog.Shown += (s, e) =>
                    {
                        var comboBoxes = Find<ComboBox>(dialog);
                        // Controls are found in tree order. The first combo box is the global
                        // level and the second is the event-log level, as the expected strings
                        // show.
                        comboBoxes[0].SelectedItem = LogLevel.Debug;
                        comboBoxes[1].SelectedItem = WindowsEventLogLevel.All;
                        Find<TextBox>(dialog)[0].Text = "other.log";
                        // Flipping every box turns file logging and the request log off, and turns
                        // the event log on.
                        Find<CheckBox>(dialog).ForEach(checkBox => checkBox.Checked = !checkBox.Checked);
                        (ok ? dialog.AcceptButton : dialog.CancelButton).PerformClick();
                    };
                    result = dialog.ShowDialog();
                }
            });

            Assert.Equal(ok ? DialogResult.OK : DialogResult.Cancel, result);
            // On Cancel every value is as before, so the dialog writes to the configuration only
            // on OK.
            var expected = ok
                ? "Debug False other.log False True All"
                : @"Information True %ProgramData%\Logs\replicator.log True False ErrorsAndWarnings";
            Assert.Equal(expected, $"{configuration.LogLevel} {configuration.FileLog.Enabled} {configuration.FileLog.FilePath} " +
                $"{configuration.FileLog.LogLatestReplicationRequest} {configuration.WindowEventLog.Enabled} {configuration.WindowEventLog.LogLevel}");
        }

        [Fact]
        public void ViewerFollowsTheNewestLogFile()
        {
            File.WriteAllText(Path.Combine(_folder, "old.log"), "old\n");
            // Backdated by a day so that current.log is the newest log file.
            File.SetLastWriteTimeUtc(Path.Combine(_folder, "old.log"), DateTime.UtcNow.AddDays(-1));
            File.WriteAllText(Path.Combine(_folder, "status.json"), "{}");
            var current = Path.Combine(_folder, "current.log");
            File.WriteAllText(current, "first\n");
            Environment.SetEnvironmentVariable("GARRATO_TEST_LOGS", _folder);

            Ui.Run(() =>
            {
                using (var form = new Form())
                {
                    var viewer = new LogViewer { Dock = DockStyle.Fill };
                    form.Controls.Add(viewer);
                    form.Show();
                    // The variable is expanded when the folder is set.
                    viewer.LogDirectory = "%GARRATO_TEST_LOGS%";
                    // The viewer's first child holds the text it shows.
                    var text = viewer.Controls[0];

                    Ui.PumpUntil(() => text.Text.Contains("first"));
                    File.AppendAllText(current, "second\n");
                    Ui.PumpUntil(() => text.Text.Contains("second"));
                    // Line breaks are normalised before comparing. Each line appears exactly once,
                    // with the appended line after the first.
                    Assert.Equal("first\nsecond\n", text.Text.Replace(Environment.NewLine, "\n"));

                    // Setting the folder again, as a status change does, switches to a newer file.
                    File.WriteAllText(Path.Combine(_folder, "newer.log"), "next day\n");
                    // Set a minute in the future so that it is newer than current.log even where
                    // file times are coarse.
                    File.SetLastWriteTimeUtc(Path.Combine(_folder, "newer.log"), DateTime.UtcNow.AddMinutes(1));
                    viewer.LogDirectory = "%GARRATO_TEST_LOGS%";
                    Ui.PumpUntil(() => text.Text.Contains("next day"));
                    // Only the new file's text remains; the old text has been replaced.
                    Assert.Equal("next day", text.Text.Trim());
                }
            });
        }

        [Theory]
        [InlineData("\n")]
        [InlineData("\r\n")]
        public void MonitorGivesWholeLines(string newLine)
        {
            var path = Path.Combine(_folder, "app.log");
            File.WriteAllText(path, "first" + newLine + "second" + newLine);
            var lines = new List<string>();
            var monitor = new LogFileMonitor(path);
            monitor.OnLine += (s, e) => lines.Add(e.Line);

            monitor.Start();
            // Waits up to five seconds for the first event. If none comes, Assert.Single below
            // fails.
            SpinWait.SpinUntil(() => lines.Count > 0, 5000);
            monitor.Stop();

            // Both lines arrive in one event. The break between them stays as written, and the
            // final break becomes Environment.NewLine.
            Assert.Equal("first" + newLine + "second" + Environment.NewLine, Assert.Single(lines));
        }

        [Fact]
        public void MonitorWaitsForAFileThatIsNotThereYet()
        {
            var path = Path.Combine(_folder, "later.log");
            var lines = new List<string>();
            var monitor = new LogFileMonitor(path);
            monitor.OnLine += (s, e) => lines.Add(e.Line);

            monitor.Start();
            // Gives the monitor time to start before the file exists.
            Thread.Sleep(300);
            File.WriteAllText(path, "first\n");
            SpinWait.SpinUntil(() => lines.Count > 0, 5000);
            monitor.Stop();

            Assert.Equal("first" + Environment.NewLine, Assert.Single(lines));
        }

        private static List<T> Find<T>(Control control)
        {
            // Searches depth-first in Controls order. A matching control's own children are not
            // searched.
            return control.Controls.Cast<Control>().SelectMany(child => child is T found ? new List<T> { found } : Find<T>(child)).ToList();
        }
    }
}
