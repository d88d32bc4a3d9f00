using System.Drawing;
using System.Windows.Forms;
using Encoding.Interop;
using Garrato.Net.RestClient.GarratoCloud;
using Garrato.Windows.Forms.Dialogs;

namespace Garrato.Office.AddressBookReplicator.UI.Dialogs
{
	/// <summary>
	/// Edits the Garrato Cloud settings in the style of the LDAP dialog. The configuration takes
	/// the edited values only on OK, the password encoded as the LDAP dialog stores it.
	/// </summary>
	public class GarratoCloudConfigurationDialog : Form
	{
		private readonly GarratoConfiguration _garratoConfiguration;
		private readonly TableLayoutPanel LayoutPanel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(9, 10, 9, 10) };
		private readonly TextBox ServiceUrl;
		private readonly TextBox AuthenticationUrl;
		private readonly TextBox UserName;
		private readonly TextBox Password;

		public GarratoCloudConfigurationDialog(GarratoConfiguration garratoConfiguration)
		{
			_garratoConfiguration = garratoConfiguration;

			LayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
			LayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			ServiceUrl = AddRow("&Service URL", garratoConfiguration.ServiceUrl);
			AuthenticationUrl = AddRow("&Authentication URL", garratoConfiguration.AuthenticationUrl);
			UserName = AddRow("&User Name", garratoConfiguration.UserName);
			Password = AddRow("&Password", Base52.Decode(garratoConfiguration.Password));
			Password.UseSystemPasswordChar = true;

			GarratoDialogLayout.Arrange(this, "Garrato Cloud Configuration", LayoutPanel, new Size(540, 250));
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
