/*
 * Tests installing and uninstalling the replicator's scheduled task, and the control panel tile
 * that shows the task's state. The constructor points the process's ProgramData at a per-instance
 * temp folder, and Dispose deletes that folder. Install's default settings file
 * (ReplicatorConfiguration.DefaultConfigFile) is checked inside it. TaskEnabled reads the task
 * back through TaskService, giving null when there is no task and otherwise whether it is enabled.
 */
using System;
using System.IO;
using System.Reflection;
using Garrato.Office.AddressBookReplicator.Configuration;
using Garrato.Office.AddressBookReplicator.UI;
using Garrato.Windows.Forms.Controls;
using Microsoft.Win32.TaskScheduler;
using Xunit;

namespace Garrato.Tests
{
    /// <summary>
    /// The replication task: Install and Uninstall, and the control panel's Replication Task tile, against
    /// the Task Scheduler stand-in, which keeps its tasks under this test's own ProgramData.
    /// </summary>
    public class TaskSchedulerTests : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps every test instance apart, so tasks and settings from one test
        /// never reach another.
        /// </summary>
        private readonly string _programData = Path.Combine(Path.GetTempPath(), "garrato-tasks-" + Guid.NewGuid().ToString("N"));

        public TaskSchedulerTests()
        {
            // This sets ProgramData for the whole test process, not only for this instance. It
            // must happen before any task or settings path is used.
            Environment.SetEnvironmentVariable("ProgramData", _programData);
        }

        public void Dispose()
        {
            // The folder exists only if something was written into it, so Delete is guarded.
            if (Directory.Exists(_programData))
            {
                Directory.Delete(_programData, true);
            }
        }

        private static bool? TaskEnabled()
        {
            using (var taskService = new TaskService())
            {
                // The ?. turns a missing task into null instead of throwing, which lets the tests
                // tell "no task" from "disabled".
                return taskService.GetTask(Path.Combine("Garrato", "Garrato Address Book Replicator"))?.Enabled;
            }
        }

        [Fact]
        public void InstallRegistersTheTaskDisabledAndUninstallDeletesIt()
        {
            // The first Install returns 0, registers the task disabled and writes the default
            // settings file. A second Install returns 1 while the task exists.
            Assert.Equal(0, Install.Execute());
            Assert.False(TaskEnabled());
            Assert.True(File.Exists(ReplicatorConfiguration.DefaultConfigFile));
            Assert.Equal(1, Install.Execute());

            // Uninstall mirrors it: 0 when it removes the task, and 1 when there is none left to
            // remove.
            Assert.Equal(0, Uninstall.Execute());
            Assert.Null(TaskEnabled());
            Assert.Equal(1, Uninstall.Execute());
        }

        [Fact]
        public void InstallKeepsAnExistingSettingsFile()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ReplicatorConfiguration.DefaultConfigFile));
            // The '{}' file stands for a user's settings, and Install must leave its contents
            // unchanged.
            File.WriteAllText(ReplicatorConfiguration.DefaultConfigFile, "{}");

            Assert.Equal(0, Install.Execute());
            Assert.Equal("{}", File.ReadAllText(ReplicatorConfiguration.DefaultConfigFile));
        }

        [Fact]
        public void ReplicationTaskTileFollowsTheTaskThroughItsMenu()
        {
            // MainForm is created inside Ui.Run so that it lives on the single UI thread.
            Ui.Run(() =>
            {
                using (var form = new MainForm())
                {
                    string StatusAfter(string method, params object[] args)
                    {
                        // Each private handler is invoked by reflection, and the tile's Status is
                        // read right after it. Every step therefore sees the state the previous
                        // one left.
                        typeof(MainForm).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
                        var tile = (GarratoIconBox)typeof(MainForm).GetField("ReplicationTaskBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                        return tile.Status;
                    }

                    // The sequence: with no task the tile shows Not scheduled, adding creates the
                    // task disabled, enabling schedules it, and deleting returns it to Not
                    // scheduled.
                    Assert.Equal("Not scheduled", StatusAfter("UpdateReplicationTaskStatus"));
                    Assert.Equal("Disabled", StatusAfter("TaskAddMenuItem_Click", null, EventArgs.Empty));
                    Assert.Equal("Scheduled", StatusAfter("TaskEnableMenuItem_Click", null, EventArgs.Empty));
                    Assert.Equal("Not scheduled", StatusAfter("TaskDeleteMenuItem_Click", null, EventArgs.Empty));
                }
            });
        }
    }
}
