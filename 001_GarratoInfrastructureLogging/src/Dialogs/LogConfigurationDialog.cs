using System;
using System.Drawing;
using System.Windows.Forms;
using Garrato.Windows.Forms.Controls;
using Garrato.Windows.Forms.Styling;

namespace Garrato.Infrastructure.Logging.Dialogs
{
    /// <summary>
    /// Edits a LogConfiguration. The fields are copied back only when OK is clicked, so Cancel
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

            var header = new Panel { Dock = DockStyle.Top, Height = 60, BackColor = GarratoBrand.GarratoBlue, ForeColor = Color.White };
            header.Controls.Add(new Label
            {
                Text = "Logging Configuration", AutoSize = true, Location = new Point(15, 14),
                Font = new Font("Microsoft Sans Serif", 12F)
            });

            _layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 170F));
            _layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            AddRow("Log &level", _logLevel);
            AddRow(null, _fileLogEnabled);
            AddRow("File &path", _filePath);
            AddRow(null, _logLatestReplicationRequest);
            AddRow(null, _eventLogEnabled);
            AddRow("&Event log level", _eventLogLevel);

            var okButton = NewButton("&OK", DialogResult.OK);
            okButton.Click += (s, e) => SaveConfiguration();
            var cancelButton = NewButton("&Cancel", DialogResult.Cancel);
            var buttonPanel = new FlowLayoutPanel
            {
                Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft,
                Padding = new Padding(0, 10, 9, 10)
            };
            buttonPanel.Controls.Add(cancelButton);
            buttonPanel.Controls.Add(okButton);

            // Added fill first, so the header and buttons are docked before the table takes the rest.
            Controls.Add(_layoutPanel);
            Controls.Add(buttonPanel);
            Controls.Add(header);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            BackColor = StyleManager.BackColor;
            ClientSize = new Size(640, 340);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Garrato Connection Suite";

            _logLevel.SelectedItem = configuration.LogLevel;
            _fileLogEnabled.Checked = configuration.FileLog.Enabled;
            _filePath.Text = configuration.FileLog.FilePath;
            _logLatestReplicationRequest.Checked = configuration.FileLog.LogLatestReplicationRequest;
            _eventLogEnabled.Checked = configuration.WindowEventLog.Enabled;
            _eventLogLevel.SelectedItem = configuration.WindowEventLog.LogLevel;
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

        private static GarratoButton NewButton(string text, DialogResult dialogResult)
        {
            return new GarratoButton
            {
                Text = text, DialogResult = dialogResult, Size = new Size(141, 40), Margin = new Padding(0, 0, 9, 0)
            };
        }
    }
}
