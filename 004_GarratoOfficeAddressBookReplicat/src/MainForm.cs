/*
 * A settings window that loads the replicator configuration, shows the state of each part on icon
 * boxes, and lets the user edit those parts through dialogs, saving the configuration as JSON
 * after each confirmed edit. Scheduled replication goes through Windows Task Scheduler: each task
 * action looks up the task by folder and name, acts on it, and then refreshes the task box. A file
 * watcher on the log directory calls UpdateReplicationStatus whenever a JSON file there is
 * written, so the Status tab follows replication runs. RefreshUi updates every box at once, both
 * when the form is first shown and on F5.
 */
using Garrato.Infrastructure.Logging.Dialogs;
using Garrato.Office.AddressBookReplicator.Configuration;
using Garrato.Office.AddressBookReplicator.Replication;
using Garrato.Office.AddressBookReplicator.UI.Dialogs;
using Garrato.Windows.Forms.Platform;
using Garrato.Windows.Forms.Styling;
using Microsoft.Win32.TaskScheduler;
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Garrato.Office.AddressBookReplicator.UI
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// The one configuration object for the form's lifetime; dialogs get its sections, and
        /// SaveConfiguration writes it back whole.
        /// </summary>
        private readonly ReplicatorConfiguration _config;

        public MainForm()
        {
            InitializeComponent();

            try
            {
                // Any exception from the JSON load, such as a missing or malformed file, falls
                // back to reading the registry.
                _config = ReplicatorConfiguration.LoadFromJson(ReplicatorConfiguration.DefaultConfigFile);
            }
            catch (Exception)
            {
                _config = ReplicatorConfiguration.LoadFromRegistry();
            }

            // The path is stored with environment variables unexpanded, so it must be expanded
            // before any file system call.
            var logDirectory = Environment.ExpandEnvironmentVariables(_config.Logging.FileLog.LogDirectory);

            if (!Directory.Exists(logDirectory))
            {
                Directory.CreateDirectory(logDirectory);
            }

            // The watcher is only wired up when the directory exists, so without it the Status tab
            // changes only on Shown or F5.
            if(Directory.Exists(logDirectory))
            {
                // Because the designer set SynchronizingObject to this form, Changed events arrive
                // on the UI thread and OnChanged can touch controls directly.
                FileSystemWatcher.Path = logDirectory;
                FileSystemWatcher.NotifyFilter = NotifyFilters.LastWrite;
                // Only LastWrite changes to .json files count, which covers the last-request file
                // and whatever file ReplicationStatus reads from the same directory.
                FileSystemWatcher.Filter = "*.json";
                FileSystemWatcher.Changed += new FileSystemEventHandler(OnChanged);
                FileSystemWatcher.EnableRaisingEvents = true;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // On a WM_SHOWME message the window is brought to the front; base.WndProc still runs
            // afterwards, so every message keeps its default handling.
            if (m.Msg == Win32.WM_SHOWME)
            {
                ShowMe();
            }

            base.WndProc(ref m);
        }

        private void ShowMe()
        {
            // A minimized form must be restored first, or raising it would have no visible effect.
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }

            // get our current "TopMost" value (ours will always be false though)
            bool top = TopMost;
            // make our form jump to the top of everything
            TopMost = true;
            // set it back to whatever it was
            TopMost = top;
        }

        /// <summary>
        /// Each write of a watched file rebuilds the Status tab and reassigns the log viewer's
        /// directory, the same assignment done in MainForm_Shown.
        /// </summary>
        private void OnChanged(object source, FileSystemEventArgs e)
        {
            UpdateReplicationStatus();
            LogViewer.LogDirectory = _config.Logging.FileLog.LogDirectory;
        }

        private void SaveConfiguration()
        {
            // Persists the whole configuration, not just the section the calling dialog edited.
            ReplicatorConfiguration.SaveToJson(_config);
        }

        private void GarratoCloudConfigBox_Click(object sender, EventArgs e)
        {

            ShowGarratoCloudConfiguration();
        }

        private void LDAPReplicationConfigBox_Click(object sender, EventArgs e)
        {
            // The dialog gets the Ldap section of _config itself; after OK the whole configuration
            // is saved and the LDAP box is checked again.
            using (var dialog = new LdapReplicationConfigurationDialog(_config.Ldap))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    SaveConfiguration();
                    ValidateLdapConfiguration();
                }
            }
        }

        private void ShowGarratoCloudConfiguration()
            {
                // Shared by the box click and the D key; the box status is updated only when the
                // dialog returns OK.
                using (var dialog = new GarratoCloudConfigurationDialog(_config.Garrato))
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        SaveConfiguration();
                        ValidateGarratoCloudConfiguration();
                    }
                }
            }

        /// <summary>
        /// Sets the cloud box to "Configured [host]" or "Not configured"; a ServiceUrl whose host
        /// is svc gives "Configured [svc]".
        /// </summary>
        private void ValidateGarratoCloudConfiguration()
        {
            try
            {
                _config.Garrato.Validate();

                // Constructing the Uri also validates: a null or malformed ServiceUrl throws and
                // lands in the catch, just like a failed Validate.
                var url = new Uri(_config.Garrato.ServiceUrl);

                GarratoCloudConfigBox.Status = $"Configured [{url.Host}]";
                GarratoCloudConfigBox.StatusColor = StyleManager.SuccessColor;
            }
            catch (Exception)
            {
                GarratoCloudConfigBox.Status = "Not configured";
                GarratoCloudConfigBox.StatusColor = StyleManager.WarningColor;
            }
        }

        /// <summary>
        /// Only ConfigurationErrorsException becomes "Not configured"; any other exception from
        /// Validate reaches the caller, and in RefreshUi that skips the remaining updates.
        /// </summary>
        private void ValidateLdapConfiguration()
        {
            try
            {
                _config.Ldap.Validate();

                // A configuration that passes validation but is turned off shows "Disabled" in the
                // warning color, not "Configured".
                if (_config.Ldap.Enabled)
                {
                    LdapConfigBox.Status = $"Configured [{_config.Ldap.ServerName}]";
                    LdapConfigBox.StatusColor = StyleManager.SuccessColor;
                }
                else
                {
                    LdapConfigBox.Status = $"Disabled";
                    LdapConfigBox.StatusColor = StyleManager.WarningColor;
                }
            }
            catch (ConfigurationErrorsException)
            {
                LdapConfigBox.Status = "Not configured";
                LdapConfigBox.StatusColor = StyleManager.WarningColor;
            }
        }

        private void UpdateLoggingStatus()
        {
            // A disabled logging setup shows "Disabled" and returns early, so the level is not
            // shown.
            if (_config.Logging.IsDisabled())
            {
                LoggingBox.Status = "Disabled";
                LoggingBox.StatusColor = StyleManager.WarningColor;

                return;
            }
            LoggingBox.Status = $"Configured [{_config.Logging.LogLevel}]";
            // Levels at or below Debug in enum order get the warning color, for example Debug
            // itself; higher levels get the success color.
            LoggingBox.StatusColor = _config.Logging.LogLevel <= Infrastructure.Logging.LogLevel.Debug ? StyleManager.WarningColor : StyleManager.SuccessColor;

        }

        private void RefreshUi()
        {
            try
            {
                // The tabs are disabled and the wait cursor is shown while the checks run on the
                // UI thread, which includes Task Scheduler and file access.
                MainTabControl.Enabled = false;
                UseWaitCursor = true;

                // Pumps pending messages so the disabled state and cursor paint before the
                // blocking checks start.
                Application.DoEvents();

                // Order matters only in that an exception stops the later updates; the finally
                // block still re-enables the tabs.
                ValidateGarratoCloudConfiguration();
                ValidateLdapConfiguration();
                UpdateReplicationTaskStatus();
                UpdateLoggingStatus();
                UpdateReplicationStatus();

            }
            finally
            {
                MainTabControl.Enabled = true;
                UseWaitCursor = false;
            }
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Runs on Shown rather than Load, so the window is already visible while the wait
            // state is displayed.
            RefreshUi();

            LogViewer.LogDirectory = _config.Logging.FileLog.LogDirectory;
        }

        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so these keys work whichever control has focus; D and
            // L need no modifier key.
            switch(e.KeyCode)
            {
                case Keys.D:
                    ShowGarratoCloudConfiguration();
                    break;
                case Keys.L:
                    ShowLoggingConfiguration();
                    break;
                case Keys.F5:
                    RefreshUi();
                    // Only F5 marks the key as handled.
                    e.Handled = true;
                    break;
            }
        }

        private void UpdateReplicationTaskStatus()
        {
            using (var taskService = new TaskService())
            {
                // Every scheduler method here finds the task by the same Const folder and name.
                // GetTask returns null when the task is absent.
                var task = taskService.GetTask(Path.Combine(Const.GarratoTaskFolder, Const.GarratoTaskName));

                // The box has three states: no task is an error, a disabled task is a warning, and
                // an enabled task is a success.
                if (task == null)
                {
                    ReplicationTaskBox.Status = "Not scheduled";
                    ReplicationTaskBox.StatusColor = StyleManager.ErrorColor;
                }
                else 
                { 
                    if (task.Enabled)
                    {
                        ReplicationTaskBox.Status = "Scheduled";
                        ReplicationTaskBox.StatusColor = StyleManager.SuccessColor;
                    }
                    else
                    {
                        ReplicationTaskBox.Status = "Disabled";
                        ReplicationTaskBox.StatusColor = StyleManager.WarningColor;
                    }
                }
            }

        }

        private void ShowTaskProperties()
        {
            using (var taskService = new TaskService())
            {
                var task = taskService.GetTask(Path.Combine(Const.GarratoTaskFolder, Const.GarratoTaskName));

                if (task == null)
                {
                    // A missing task leads to an offer to create one; answering No leaves
                    // everything unchanged.
                    if (MessageBox.Show(
                        owner: this,
                        text: "No Garrato replication task has been created in Windows Task Scheduler.\r\n\r\nWould you like to create such a task now?",
                        caption: "Replication Task Missing",
                        buttons: MessageBoxButtons.YesNo,
                        icon: MessageBoxIcon.Question) != DialogResult.Yes)
                    {
                        return;
                    }

                    // A non-zero result from Install.Execute is taken as failure, and the method
                    // stops without refreshing the status.
                    if (Install.Execute() != 0)
                    {
                        return;
                    }

                    UpdateReplicationTaskStatus();

                    // The earlier lookup returned null, so the newly created task has to be
                    // fetched again before its editor can open.
                    task = taskService.GetTask(Path.Combine(Const.GarratoTaskFolder, Const.GarratoTaskName));

                    if (task == null)
                    {
                        return;
                    }

                    // The status is refreshed only when ShowEditor returns true.
                    if (task.ShowEditor())
                    {
                        UpdateReplicationTaskStatus();
                    }
                }
                else
                {
                    if (task.ShowEditor())
                    {
                        UpdateReplicationTaskStatus();
                    }
                }
            }
        }

        private void ReplicationTaskBox_Click(object sender, EventArgs e)
        {
            ShowTaskProperties();
        }

        private void ReplicationTaskContextMenu_Opening(object sender, CancelEventArgs e)
        {
            using (var taskService = new TaskService())
            {
                // Rebuilt on every opening so the menu matches the task as it is now, even if it
                // was changed in Task Scheduler itself.
                var task = taskService.GetTask(Path.Combine(Const.GarratoTaskFolder, Const.GarratoTaskName));

                // With no task, only Add and the Task Scheduler entry are usable; with a task,
                // Delete shows, plus Enable or Disable depending on its state, and Run works only
                // when the task is enabled.
                TaskEnableMenuItem.Visible = task != null && task.Enabled == false;
                TaskDisableMenuItem.Visible = task != null && task.Enabled == true;
                TaskAddMenuItem.Visible = task == null;
                TaskDeleteMenuItem.Visible = task != null;
                TaskRunMenuItem.Enabled = task != null && task.Enabled == true;
                TaskPropertiesMenuItem.Enabled = task != null;
            }
        }

        private void TaskPropertiesMenuItem_Click(object sender, EventArgs e)
        {
            ShowTaskProperties();
        }

        private void TaskSchedulerMenuItem_Click(object sender, EventArgs e)
        {
            using (var taskService = new TaskService())
            {
                // Opens the system Task Scheduler console; this form does not notice any changes
                // made there until the next refresh.
                taskService.StartSystemTaskSchedulerManager();
            }
        }

        private void TaskAddMenuItem_Click(object sender, EventArgs e)
        {
            // As in ShowTaskProperties, only a zero result from Install or Uninstall refreshes the
            // task box.
            if (Install.Execute() == 0)
            {
                UpdateReplicationTaskStatus();
            }
        }

        private void TaskDeleteMenuItem_Click(object sender, EventArgs e)
        {
            if (Uninstall.Execute() == 0)
            {
                UpdateReplicationTaskStatus();
            }
        }

        private void TaskEnableMenuItem_Click(object sender, EventArgs e)
        {
            using (var taskService = new TaskService())
            {
                var task = taskService.GetTask(Path.Combine(Const.GarratoTaskFolder, Const.GarratoTaskName));

                // If the task disappeared after the menu opened, nothing is changed, but the
                // status below still refreshes and shows that it is missing.
                if (task != null)
                {
                    task.Enabled = true;
                }
            }

            UpdateReplicationTaskStatus();
        }

        private void TaskDisableMenuItem_Click(object sender, EventArgs e)
        {
            using (var taskService = new TaskService())
            {
                var task = taskService.GetTask(Path.Combine(Const.GarratoTaskFolder, Const.GarratoTaskName));

                if (task != null)
                {
                    task.Enabled = false;
                }
            }

            UpdateReplicationTaskStatus();
        }

        private void TaskRunMenuItem_Click(object sender, EventArgs e)
        {
            using (var taskService = new TaskService())
            {
                var task = taskService.GetTask(Path.Combine(Const.GarratoTaskFolder, Const.GarratoTaskName));

                if (task != null)
                {
                    // Run starts the task through the scheduler; the Status tab then updates
                    // through the file watcher when the status files are written.
                    task.Run();
                }
            }

            UpdateReplicationTaskStatus();
        }

        private void LoggingBox_Click(object sender, EventArgs e)
        {
            ShowLoggingConfiguration();
        }

        private void ShowLoggingConfiguration()
        {
            using (var dialog = new LogConfigurationDialog(_config.Logging))
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    SaveConfiguration();
                }
            }

            // Runs even after Cancel, so the box always matches the current logging section.
            UpdateLoggingStatus();
        }

        private void UpdateReplicationStatus()
        {
            try
            {
                // The label is reset first because the timestamp is appended with +=, so without
                // the reset each refresh would add another timestamp.
                LastReplicationRequestLabel.Text = "Last replication request";

                if (_config.Logging.FileLog.LogLatestReplicationRequest)
                {
                    var logDirectory = Environment.ExpandEnvironmentVariables(_config.Logging.FileLog.LogDirectory);
                    var replicationRequestPath = Path.Combine(logDirectory, "last-replication-request.json");

                    if (File.Exists(replicationRequestPath))
                    {
                        // The F format gives the full date and long time of the file's last write;
                        // the file contents replace the text box lines.
                        LastReplicationRequestLabel.Text += $" [{File.GetLastWriteTime(replicationRequestPath):F}]:";
                        LatestReplicationRequest.Lines = File.ReadAllLines(replicationRequestPath);
                    }
                    else
                    {
                        LatestReplicationRequest.Text = "No replication request has been made yet";
                    }
                }
                else
                {
                    LatestReplicationRequest.Text = "Logging of last replication request is disabled";
                }

                // Clears any selection so the read-only text is not shown highlighted.
                LatestReplicationRequest.SelectionLength = 0;

                // A null result means no status was found and is shown as "Replication never
                // done".
                var replicationStatus = ReplicationStatus.LoadFromJson(_config.Logging.FileLog.LogDirectory);

                if (replicationStatus != null)
                {
                    // Success is checked before Failure; if neither is set, the previous text and
                    // indicator color stay.
                    if(replicationStatus.Success != null)
                    {
                        ReplicationStatusText.Text = $"{replicationStatus.Timestamp}: added {replicationStatus.Success.EntriesAdded} updated  {replicationStatus.Success.EntriesUpdated} deleted  {replicationStatus.Success.EntriesDeleted}" + 
                            $" [{replicationStatus.Timestamp:F}]";
                        ReplicationStatusIndicator.BackColor = StyleManager.SuccessColor;

                    }
                    else if(replicationStatus.Failure != null)
                    {
                        ReplicationStatusText.Text = $"{replicationStatus.Failure}" +
                            $" [{replicationStatus.Timestamp:F}]";
                        ReplicationStatusIndicator.BackColor = StyleManager.WarningColor;
                    }
                }
                else
                {
                    ReplicationStatusText.Text = "Replication never done";
                    ReplicationStatusIndicator.BackColor = StyleManager.WarningColor;
                }
            }
            catch (Exception ex)
            {
                ReplicationStatusText.Text = $"Replication update status failed: {ex.Message}.";
                ReplicationStatusIndicator.BackColor = StyleManager.WarningColor;
            }

        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saves the selected tab, the maximized flag and the desktop bounds, which
            // MainForm_Load reads back on the next start.
            UI.Properties.Settings.Default.TabIndex = MainTabControl.SelectedIndex;
            UI.Properties.Settings.Default.IsMaximized = (WindowState == FormWindowState.Maximized);
            UI.Properties.Settings.Default.WindowPosition = DesktopBounds;
            UI.Properties.Settings.Default.Save();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            MainTabControl.SelectedIndex = UI.Properties.Settings.Default.TabIndex;
            // A saved maximized state takes precedence, and the saved bounds are then not applied.
            if (UI.Properties.Settings.Default.IsMaximized)
            {
                WindowState = FormWindowState.Maximized;
            }
            else if (Screen.AllScreens.Any(screen =>
            {
                return screen.WorkingArea.IntersectsWith(UI.Properties.Settings.Default.WindowPosition);
            }))
            {
                // StartPosition must be Manual, or the designer's CenterScreen would override the
                // restored bounds.
                StartPosition = FormStartPosition.Manual;
                DesktopBounds = UI.Properties.Settings.Default.WindowPosition;
                WindowState = FormWindowState.Normal;
            }
        }
    }
}
