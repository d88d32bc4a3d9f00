using System.Drawing;
using System.Windows.Forms;
using Garrato.Windows.Forms.Controls;
using Garrato.Windows.Forms.Styling;

namespace Garrato.Windows.Forms.Dialogs
{
    /// <summary>
    /// Lays out a settings dialog in the style of the LDAP dialog: a header in the brand colour with
    /// the title, the content filling the middle, and OK and Cancel below as AcceptButton and
    /// CancelButton.
    /// </summary>
    public static class GarratoDialogLayout
    {
        public static void Arrange(Form dialog, string title, Control content, Size clientSize)
        {
            var header = new Panel { Dock = DockStyle.Top, Height = 60, BackColor = GarratoBrand.GarratoBlue, ForeColor = Color.White };
            header.Controls.Add(new Label { Text = title, AutoSize = true, Location = new Point(15, 14), Font = new Font("Microsoft Sans Serif", 12F) });

            var okButton = new GarratoButton { Text = "&OK", DialogResult = DialogResult.OK, Size = new Size(94, 27), Margin = new Padding(0, 0, 6, 0) };
            var cancelButton = new GarratoButton { Text = "&Cancel", DialogResult = DialogResult.Cancel, Size = new Size(94, 27), Margin = new Padding(0) };
            var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(0, 10, 9, 10) };
            buttonPanel.Controls.AddRange(new Control[] { cancelButton, okButton });

            // The content goes in first, so the header and the buttons dock before it fills the rest.
            dialog.Controls.AddRange(new[] { content, header, buttonPanel });
            dialog.AcceptButton = okButton;
            dialog.CancelButton = cancelButton;
            dialog.BackColor = StyleManager.BackColor;
            dialog.ClientSize = clientSize;
            dialog.FormBorderStyle = FormBorderStyle.FixedDialog;
            dialog.StartPosition = FormStartPosition.CenterParent;
            dialog.Text = "Garrato Connection Suite";
        }
    }
}
