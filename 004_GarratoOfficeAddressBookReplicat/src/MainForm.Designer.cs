namespace Garrato.Office.AddressBookReplicator.UI
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.TabSelector = new Garrato.Windows.Forms.Controls.GarratoTabSelector();
            this.MainTabControl = new Garrato.Windows.Forms.Controls.GarratoTabControl();
            this.ConfigurationPage = new System.Windows.Forms.TabPage();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.GarratoCloudConfigBox = new Garrato.Windows.Forms.Controls.GarratoIconBox();
            this.LdapConfigBox = new Garrato.Windows.Forms.Controls.GarratoIconBox();
            this.ReplicationTaskBox = new Garrato.Windows.Forms.Controls.GarratoIconBox();
            this.ReplicationTaskContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TaskAddMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TaskEnableMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TaskDisableMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TaskRunMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TaskPropertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TaskDeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TaskSchedulerMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LoggingBox = new Garrato.Windows.Forms.Controls.GarratoIconBox();
            this.StatusTab = new System.Windows.Forms.TabPage();
            this.LatestReplicationRequest = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.LastReplicationRequestLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.ReplicationStatusIndicator = new System.Windows.Forms.Label();
            this.ReplicationStatusText = new System.Windows.Forms.Label();
            this.LogsTab = new System.Windows.Forms.TabPage();
            this.LogViewer = new Garrato.Infrastructure.Logging.Viewer.LogViewer();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.FileSystemWatcher = new System.IO.FileSystemWatcher();
            this.panel1.SuspendLayout();
            this.MainTabControl.SuspendLayout();
            this.ConfigurationPage.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.ReplicationTaskContextMenu.SuspendLayout();
            this.StatusTab.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.LogsTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FileSystemWatcher)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(67)))), ((int)(((byte)(92)))));
            this.panel1.Controls.Add(this.TabSelector);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.ForeColor = System.Drawing.Color.White;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(754, 156);
            this.panel1.TabIndex = 1;
            // 
            // TabSelector
            // 
            this.TabSelector.BaseTabControl = this.MainTabControl;
            this.TabSelector.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.TabSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.999999F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TabSelector.Location = new System.Drawing.Point(0, 108);
            this.TabSelector.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.TabSelector.Name = "TabSelector";
            this.TabSelector.Size = new System.Drawing.Size(754, 48);
            this.TabSelector.TabIndex = 0;
            // 
            // MainTabControl
            // 
            this.MainTabControl.Controls.Add(this.ConfigurationPage);
            this.MainTabControl.Controls.Add(this.StatusTab);
            this.MainTabControl.Controls.Add(this.LogsTab);
            this.MainTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTabControl.HotTrack = true;
            this.MainTabControl.Location = new System.Drawing.Point(0, 156);
            this.MainTabControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MainTabControl.Name = "MainTabControl";
            this.MainTabControl.SelectedIndex = 0;
            this.MainTabControl.Size = new System.Drawing.Size(754, 493);
            this.MainTabControl.TabIndex = 0;
            // 
            // ConfigurationPage
            // 
            this.ConfigurationPage.BackColor = System.Drawing.Color.White;
            this.ConfigurationPage.Controls.Add(this.flowLayoutPanel1);
            this.ConfigurationPage.Location = new System.Drawing.Point(4, 29);
            this.ConfigurationPage.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ConfigurationPage.Name = "ConfigurationPage";
            this.ConfigurationPage.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ConfigurationPage.Size = new System.Drawing.Size(746, 460);
            this.ConfigurationPage.TabIndex = 0;
            this.ConfigurationPage.Text = "Configuration";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.GarratoCloudConfigBox);
            this.flowLayoutPanel1.Controls.Add(this.LdapConfigBox);
            this.flowLayoutPanel1.Controls.Add(this.ReplicationTaskBox);
            this.flowLayoutPanel1.Controls.Add(this.LoggingBox);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 4);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(6);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(740, 452);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // GarratoCloudConfigBox
            // 
            this.GarratoCloudConfigBox.BackColor = System.Drawing.Color.White;
            this.GarratoCloudConfigBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(179)))), ((int)(((byte)(188)))));
            this.GarratoCloudConfigBox.BorderStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.GarratoCloudConfigBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(67)))), ((int)(((byte)(92)))));
            this.GarratoCloudConfigBox.HotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(194)))), ((int)(((byte)(184)))));
            this.GarratoCloudConfigBox.IconColor = System.Drawing.Color.Empty;
            this.GarratoCloudConfigBox.IconType = Garrato.Windows.Forms.Fonts.IconType.cloud_upload;
            this.GarratoCloudConfigBox.Location = new System.Drawing.Point(9, 10);
            this.GarratoCloudConfigBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.GarratoCloudConfigBox.Name = "GarratoCloudConfigBox";
            this.GarratoCloudConfigBox.Size = new System.Drawing.Size(155, 152);
            this.GarratoCloudConfigBox.Status = "";
            this.GarratoCloudConfigBox.StatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(194)))), ((int)(((byte)(184)))));
            this.GarratoCloudConfigBox.TabIndex = 0;
            this.GarratoCloudConfigBox.Text = "Garrato Cloud";
            this.GarratoCloudConfigBox.Click += new System.EventHandler(this.GarratoCloudConfigBox_Click);
            // 
            // LdapConfigBox
            // 
            this.LdapConfigBox.BackColor = System.Drawing.Color.White;
            this.LdapConfigBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(179)))), ((int)(((byte)(188)))));
            this.LdapConfigBox.BorderStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.LdapConfigBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(67)))), ((int)(((byte)(92)))));
            this.LdapConfigBox.HotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(194)))), ((int)(((byte)(184)))));
            this.LdapConfigBox.IconColor = System.Drawing.Color.Empty;
            this.LdapConfigBox.IconType = Garrato.Windows.Forms.Fonts.IconType.group;
            this.LdapConfigBox.Location = new System.Drawing.Point(170, 10);
            this.LdapConfigBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.LdapConfigBox.Name = "LdapConfigBox";
            this.LdapConfigBox.Size = new System.Drawing.Size(193, 152);
            this.LdapConfigBox.Status = "";
            this.LdapConfigBox.StatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(194)))), ((int)(((byte)(184)))));
            this.LdapConfigBox.TabIndex = 1;
            this.LdapConfigBox.Text = "LDAP Replication";
            this.LdapConfigBox.Click += new System.EventHandler(this.LDAPReplicationConfigBox_Click);
            // 
            // ReplicationTaskBox
            // 
            this.ReplicationTaskBox.BackColor = System.Drawing.Color.White;
            this.ReplicationTaskBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(179)))), ((int)(((byte)(188)))));
            this.ReplicationTaskBox.BorderStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.ReplicationTaskBox.ContextMenuStrip = this.ReplicationTaskContextMenu;
            this.ReplicationTaskBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(67)))), ((int)(((byte)(92)))));
            this.ReplicationTaskBox.HotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(194)))), ((int)(((byte)(184)))));
            this.ReplicationTaskBox.IconColor = System.Drawing.Color.Empty;
            this.ReplicationTaskBox.IconType = Garrato.Windows.Forms.Fonts.IconType.calendar;
            this.ReplicationTaskBox.Location = new System.Drawing.Point(369, 10);
            this.ReplicationTaskBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ReplicationTaskBox.Name = "ReplicationTaskBox";
            this.ReplicationTaskBox.Size = new System.Drawing.Size(185, 152);
            this.ReplicationTaskBox.Status = "";
            this.ReplicationTaskBox.StatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(194)))), ((int)(((byte)(184)))));
            this.ReplicationTaskBox.TabIndex = 3;
            this.ReplicationTaskBox.Text = "Replication Task";
            this.ReplicationTaskBox.Click += new System.EventHandler(this.ReplicationTaskBox_Click);
            // 
            // ReplicationTaskContextMenu
            // 
            this.ReplicationTaskContextMenu.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.ReplicationTaskContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TaskAddMenuItem,
            this.TaskEnableMenuItem,
            this.TaskDisableMenuItem,
            this.TaskRunMenuItem,
            this.TaskPropertiesMenuItem,
            this.TaskDeleteMenuItem,
            this.toolStripSeparator1,
            this.TaskSchedulerMenuItem});
            this.ReplicationTaskContextMenu.Name = "ReplicationTaskContextMenu";
            this.ReplicationTaskContextMenu.Size = new System.Drawing.Size(249, 220);
            this.ReplicationTaskContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.ReplicationTaskContextMenu_Opening);
            // 
            // TaskAddMenuItem
            // 
            this.TaskAddMenuItem.Name = "TaskAddMenuItem";
            this.TaskAddMenuItem.Size = new System.Drawing.Size(248, 30);
            this.TaskAddMenuItem.Text = "Add";
            this.TaskAddMenuItem.Click += new System.EventHandler(this.TaskAddMenuItem_Click);
            // 
            // TaskEnableMenuItem
            // 
            this.TaskEnableMenuItem.Name = "TaskEnableMenuItem";
            this.TaskEnableMenuItem.Size = new System.Drawing.Size(248, 30);
            this.TaskEnableMenuItem.Text = "Enable";
            this.TaskEnableMenuItem.Click += new System.EventHandler(this.TaskEnableMenuItem_Click);
            // 
            // TaskDisableMenuItem
            // 
            this.TaskDisableMenuItem.Name = "TaskDisableMenuItem";
            this.TaskDisableMenuItem.Size = new System.Drawing.Size(248, 30);
            this.TaskDisableMenuItem.Text = "Disable";
            this.TaskDisableMenuItem.Click += new System.EventHandler(this.TaskDisableMenuItem_Click);
            // 
            // TaskRunMenuItem
            // 
            this.TaskRunMenuItem.Name = "TaskRunMenuItem";
            this.TaskRunMenuItem.Size = new System.Drawing.Size(248, 30);
            this.TaskRunMenuItem.Text = "Run";
            this.TaskRunMenuItem.Click += new System.EventHandler(this.TaskRunMenuItem_Click);
            // 
            // TaskPropertiesMenuItem
            // 
            this.TaskPropertiesMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.TaskPropertiesMenuItem.Name = "TaskPropertiesMenuItem";
            this.TaskPropertiesMenuItem.Size = new System.Drawing.Size(248, 30);
            this.TaskPropertiesMenuItem.Text = "Properties";
            this.TaskPropertiesMenuItem.Click += new System.EventHandler(this.TaskPropertiesMenuItem_Click);
            // 
            // TaskDeleteMenuItem
            // 
            this.TaskDeleteMenuItem.Name = "TaskDeleteMenuItem";
            this.TaskDeleteMenuItem.Size = new System.Drawing.Size(248, 30);
            this.TaskDeleteMenuItem.Text = "Delete";
            this.TaskDeleteMenuItem.Click += new System.EventHandler(this.TaskDeleteMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(245, 6);
            // 
            // TaskSchedulerMenuItem
            // 
            this.TaskSchedulerMenuItem.Name = "TaskSchedulerMenuItem";
            this.TaskSchedulerMenuItem.Size = new System.Drawing.Size(248, 30);
            this.TaskSchedulerMenuItem.Text = "Open Task Scheduler";
            this.TaskSchedulerMenuItem.Click += new System.EventHandler(this.TaskSchedulerMenuItem_Click);
            // 
            // LoggingBox
            // 
            this.LoggingBox.BackColor = System.Drawing.Color.White;
            this.LoggingBox.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(179)))), ((int)(((byte)(188)))));
            this.LoggingBox.BorderStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.LoggingBox.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(67)))), ((int)(((byte)(92)))));
            this.LoggingBox.HotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(194)))), ((int)(((byte)(184)))));
            this.LoggingBox.IconColor = System.Drawing.Color.Empty;
            this.LoggingBox.IconType = Garrato.Windows.Forms.Fonts.IconType.browser;
            this.LoggingBox.Location = new System.Drawing.Point(560, 10);
            this.LoggingBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.LoggingBox.Name = "LoggingBox";
            this.LoggingBox.Size = new System.Drawing.Size(142, 152);
            this.LoggingBox.Status = "";
            this.LoggingBox.StatusColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(194)))), ((int)(((byte)(184)))));
            this.LoggingBox.TabIndex = 4;
            this.LoggingBox.Text = "Logging";
            this.LoggingBox.Click += new System.EventHandler(this.LoggingBox_Click);
            // 
            // StatusTab
            // 
            this.StatusTab.Controls.Add(this.LatestReplicationRequest);
            this.StatusTab.Controls.Add(this.tableLayoutPanel2);
            this.StatusTab.Location = new System.Drawing.Point(4, 29);
            this.StatusTab.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.StatusTab.Name = "StatusTab";
            this.StatusTab.Padding = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.StatusTab.Size = new System.Drawing.Size(746, 460);
            this.StatusTab.TabIndex = 1;
            this.StatusTab.Text = "Status";
            this.StatusTab.UseVisualStyleBackColor = true;
            // 
            // LatestReplicationRequest
            // 
            this.LatestReplicationRequest.BackColor = System.Drawing.Color.WhiteSmoke;
            this.LatestReplicationRequest.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.LatestReplicationRequest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LatestReplicationRequest.Location = new System.Drawing.Point(3, 76);
            this.LatestReplicationRequest.Multiline = true;
            this.LatestReplicationRequest.Name = "LatestReplicationRequest";
            this.LatestReplicationRequest.ReadOnly = true;
            this.LatestReplicationRequest.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.LatestReplicationRequest.Size = new System.Drawing.Size(740, 380);
            this.LatestReplicationRequest.TabIndex = 3;
            this.LatestReplicationRequest.TabStop = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 15F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.LastReplicationRequestLabel, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.label5, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.ReplicationStatusIndicator, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.ReplicationStatusText, 2, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 4);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(2);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 2;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(740, 72);
            this.tableLayoutPanel2.TabIndex = 2;
            // 
            // LastReplicationRequestLabel
            // 
            this.LastReplicationRequestLabel.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.LastReplicationRequestLabel, 3);
            this.LastReplicationRequestLabel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LastReplicationRequestLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LastReplicationRequestLabel.Location = new System.Drawing.Point(0, 28);
            this.LastReplicationRequestLabel.Margin = new System.Windows.Forms.Padding(0);
            this.LastReplicationRequestLabel.Name = "LastReplicationRequestLabel";
            this.LastReplicationRequestLabel.Padding = new System.Windows.Forms.Padding(12);
            this.LastReplicationRequestLabel.Size = new System.Drawing.Size(740, 44);
            this.LastReplicationRequestLabel.TabIndex = 3;
            this.LastReplicationRequestLabel.Text = "Last replication request:";
            this.LastReplicationRequestLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label5.Location = new System.Drawing.Point(2, 0);
            this.label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(140, 28);
            this.label5.TabIndex = 0;
            this.label5.Text = "Replication status:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ReplicationStatusIndicator
            // 
            this.ReplicationStatusIndicator.AutoSize = true;
            this.ReplicationStatusIndicator.BackColor = System.Drawing.Color.Tomato;
            this.ReplicationStatusIndicator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ReplicationStatusIndicator.Location = new System.Drawing.Point(146, 0);
            this.ReplicationStatusIndicator.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.ReplicationStatusIndicator.Name = "ReplicationStatusIndicator";
            this.ReplicationStatusIndicator.Size = new System.Drawing.Size(11, 28);
            this.ReplicationStatusIndicator.TabIndex = 1;
            // 
            // ReplicationStatusText
            // 
            this.ReplicationStatusText.AutoSize = true;
            this.ReplicationStatusText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ReplicationStatusText.Location = new System.Drawing.Point(161, 0);
            this.ReplicationStatusText.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.ReplicationStatusText.Name = "ReplicationStatusText";
            this.ReplicationStatusText.Padding = new System.Windows.Forms.Padding(4);
            this.ReplicationStatusText.Size = new System.Drawing.Size(577, 28);
            this.ReplicationStatusText.TabIndex = 2;
            this.ReplicationStatusText.Text = "(Status)";
            this.ReplicationStatusText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LogsTab
            // 
            this.LogsTab.Controls.Add(this.LogViewer);
            this.LogsTab.Location = new System.Drawing.Point(4, 29);
            this.LogsTab.Name = "LogsTab";
            this.LogsTab.Padding = new System.Windows.Forms.Padding(3);
            this.LogsTab.Size = new System.Drawing.Size(746, 460);
            this.LogsTab.TabIndex = 2;
            this.LogsTab.Text = "Logs";
            this.LogsTab.UseVisualStyleBackColor = true;
            // 
            // LogViewer
            // 
            this.LogViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LogViewer.Location = new System.Drawing.Point(3, 3);
            this.LogViewer.LogDirectory = null;
            this.LogViewer.Margin = new System.Windows.Forms.Padding(4);
            this.LogViewer.Name = "LogViewer";
            this.LogViewer.Size = new System.Drawing.Size(740, 454);
            this.LogViewer.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.875F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(15, 50);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(157, 26);
            this.label2.TabIndex = 1;
            this.label2.Text = "Control Panel";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(15, 14);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(280, 29);
            this.label1.TabIndex = 0;
            this.label1.Text = "Address Book Replicator";
            // 
            // FileSystemWatcher
            // 
            this.FileSystemWatcher.EnableRaisingEvents = true;
            this.FileSystemWatcher.NotifyFilter = System.IO.NotifyFilters.LastWrite;
            this.FileSystemWatcher.SynchronizingObject = this;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(754, 649);
            this.Controls.Add(this.MainTabControl);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.MinimumSize = new System.Drawing.Size(699, 447);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Garrato Connection Suite Office";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyUp);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.MainTabControl.ResumeLayout(false);
            this.ConfigurationPage.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ReplicationTaskContextMenu.ResumeLayout(false);
            this.StatusTab.ResumeLayout(false);
            this.StatusTab.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.LogsTab.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FileSystemWatcher)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private Windows.Forms.Controls.GarratoTabSelector TabSelector;
        private Windows.Forms.Controls.GarratoTabControl MainTabControl;
        private System.Windows.Forms.TabPage ConfigurationPage;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private Windows.Forms.Controls.GarratoIconBox GarratoCloudConfigBox;
        private Windows.Forms.Controls.GarratoIconBox LdapConfigBox;
        private Windows.Forms.Controls.GarratoIconBox ReplicationTaskBox;
        private System.Windows.Forms.ContextMenuStrip ReplicationTaskContextMenu;
        private System.Windows.Forms.ToolStripMenuItem TaskEnableMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TaskRunMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TaskDeleteMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TaskAddMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TaskPropertiesMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem TaskSchedulerMenuItem;
        private System.Windows.Forms.ToolStripMenuItem TaskDisableMenuItem;
        private Windows.Forms.Controls.GarratoIconBox LoggingBox;
        private System.Windows.Forms.TabPage StatusTab;
        private Infrastructure.Logging.Viewer.LogViewer LogViewer;
        private System.Windows.Forms.ToolTip ToolTip;
        private System.IO.FileSystemWatcher FileSystemWatcher;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label ReplicationStatusIndicator;
        private System.Windows.Forms.Label ReplicationStatusText;
        private System.Windows.Forms.TabPage LogsTab;
        private System.Windows.Forms.TextBox LatestReplicationRequest;
        private System.Windows.Forms.Label LastReplicationRequestLabel;
    }
}
