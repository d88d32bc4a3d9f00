using System.Drawing;
using System.Windows.Forms;
using Encoding.Interop;
using Garrato.Net.RestClient.GarratoCloud;
using Garrato.Windows.Forms.Controls;
using Garrato.Windows.Forms.Styling;

namespace Garrato.Office.AddressBookReplicator.UI.Dialogs
{
	/// <summary>
	/// Edits the Garrato Cloud settings in the style of the LDAP dialog. The configuration takes
	/// the edited values only on OK, the password encoded as the LDAP dialog stores it.
	/// </summary>
	public class GarratoCloudConfigurationGarrato : Form
	{
		private readonly GarratoConfiguration _garratoConfiguration;
		private readonly TableLayoutPanel LayoutPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(9, 10, 9, 10) };
		private readonly TextBox ServiceUrl;
		private readonly TextBox AuthenticationUrl;
		private readonly TextBox UserName;
		private readonly TextBox Password;

		public GarratoCloudConfigurationGarrato(GarratoConfiguration garratoConfiguration)
		{
			_garratoConfiguration = garratoConfiguration;

			var header = new Panel { Dock = DockStyle.Top, Height = 70, BackColor = GarratoBrand.GarratoBlue, ForeColor = Color.White };
			header.Controls.Add(new Label { Text = "Garrato Cloud Configuration", AutoSize = true, Location = new Point(10, 9), Font = new Font("Microsoft Sans Serif", 12F) });

			LayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
			LayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			ServiceUrl = AddRow("&Service URL", garratoConfiguration.ServiceUrl);
			AuthenticationUrl = AddRow("&Authentication URL", garratoConfiguration.AuthenticationUrl);
			UserName = AddRow("&User Name", garratoConfiguration.UserName);
			Password = AddRow("&Password", Base52.Decode(garratoConfiguration.Password));
			Password.UseSystemPasswordChar = true;

			var okBtn = new GarratoButton { Text = "&OK", DialogResult = DialogResult.OK, Size = new Size(94, 27), Margin = new Padding(0, 0, 6, 0) };
			var cancelBtn = new GarratoButton { Text = "&Cancel", DialogResult = DialogResult.Cancel, Size = new Size(94, 27), Margin = new Padding(0) };
			var buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(0, 7, 6, 7) };
			buttonPanel.Controls.AddRange(new Control[] { cancelBtn, okBtn });

			// The fill panel goes in first, so the header and the buttons dock before it.
			Controls.AddRange(new Control[] { LayoutPanel, header, buttonPanel });
			AcceptButton = okBtn;
			CancelButton = cancelBtn;
			BackColor = Color.White;
			ClientSize = new Size(540, 250);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			Text = "Garrato Connection Suite";
		}

		private TextBox AddRow(string label, string value)
		{
			var textBox = new TextBox { Text = value, Dock = DockStyle.Fill, Margin = new Padding(3, 5, 3, 5) };
			LayoutPanel.Controls.Add(new Label { Text = label, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleRight });
			LayoutPanel.Controls.Add(textBox);
			return textBox;
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				_garratoConfiguration.ServiceUrl = ServiceUrl.Text;
				_garratoConfiguration.AuthenticationUrl = AuthenticationUrl.Text;
				_garratoConfiguration.UserName = UserName.Text;
				_garratoConfiguration.Password = Base52.Encode(Password.Text);
			}

			base.OnFormClosing(e);
		}
	}
}
