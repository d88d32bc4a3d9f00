using System;
using System.Drawing;
using System.Windows.Forms;
using Garrato.Windows.Forms.Dialogs;

namespace Garrato.Infrastructure.Logging.Dialogs
{
    /// <summary>
    /// Edits a LogConfiguration. The fields are copied back only when it closes with OK, so Cancel
    /// leaves the configuration as it was given.
    /// </summary>
    public class LogConfigurationDialog : Form
    {
        private readonly LogConfiguration _configuration;
        private readonly TableLayoutPanel _layoutPanel = new TableLayoutPanel
        {
            Dock = DockStyle.Fill, AutoSize = true, ColumnCount = 2, Padding = new Padding(9, 10, 9, 10)
        };
        private readonly ComboBox _logLevel = NewComboBox(typeof(LogLevel));
        private readonly CheckBox _fileLogEnabled = NewCheckBox("Enable &file log");
        private readonly TextBox _filePath = new TextBox { Dock = DockStyle.Fill, Margin = new Padding(3, 5, 3, 5) };
        private readonly CheckBox _logLatestReplicationRequest = NewCheckBox("Log latest &replication request");
        private readonly CheckBox _eventLogEnabled = NewCheckBox("Enable &Windows event log");
        private readonly ComboBox _eventLogLevel = NewComboBox(typeof(WindowsEventLogLevel));

        public LogConfigurationDialog(LogConfiguration configuration)
        {
            _configuration = configuration;

            _layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170F));
            _layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AddRow("Log &level", _logLevel);
            AddRow(null, _fileLogEnabled);
            AddRow("File &path", _filePath);
            AddRow(null, _logLatestReplicationRequest);
            AddRow(null, _eventLogEnabled);
            AddRow("&Event log level", _eventLogLevel);

            GarratoDialogLayout.Arrange(this, "Logging Configuration", _layoutPanel, new Size(640, 340));

            _logLevel.SelectedItem = configuration.LogLevel;
            _fileLogEnabled.Checked = configuration.FileLog.Enabled;
            _filePath.Text = configuration.FileLog.FilePath;
            _logLatestReplicationRequest.Checked = configuration.FileLog.LogLatestReplicationRequest;
            _eventLogEnabled.Checked = configuration.WindowEventLog.Enabled;
            _eventLogLevel.SelectedItem = configuration.WindowEventLog.LogLevel;
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                SaveConfiguration();
            }

            base.OnFormClosing(e);
        }

        private void SaveConfiguration()
        {
            _configuration.LogLevel = (LogLevel)_logLevel.SelectedItem;
            _configuration.FileLog.Enabled = _fileLogEnabled.Checked;
            _configuration.FileLog.FilePath = _filePath.Text;
            _configuration.FileLog.LogLatestReplicationRequest = _logLatestReplicationRequest.Checked;
            _configuration.WindowEventLog.Enabled = _eventLogEnabled.Checked;
            _configuration.WindowEventLog.LogLevel = (WindowsEventLogLevel)_eventLogLevel.SelectedItem;
        }

        /// <summary>
        /// A row holds a right-aligned label and its field, or, with no label, a check box alone.
        /// </summary>
        private void AddRow(string label, Control field)
        {
            var row = _layoutPanel.RowCount++;
            if (label != null)
            {
                _layoutPanel.Controls.Add(new Label
                {
                    Text = label, Dock = DockStyle.Fill, Margin = new Padding(0, 8, 0, 0), TextAlign = ContentAlignment.TopRight
                }, 0, row);
            }
            _layoutPanel.Controls.Add(field, 1, row);
        }

        private static ComboBox NewComboBox(Type enumType)
        {
            var comboBox = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList, Margin = new Padding(3, 5, 3, 5) };
            foreach (var value in Enum.GetValues(enumType))
            {
                comboBox.Items.Add(value);
            }
            return comboBox;
        }

        private static CheckBox NewCheckBox(string text)
        {
            return new CheckBox { Text = text, AutoSize = true, Margin = new Padding(3, 5, 3, 5) };
        }
    }
}
