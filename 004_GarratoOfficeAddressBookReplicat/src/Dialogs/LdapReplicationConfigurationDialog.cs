/*
 * Edits an LdapConfiguration in a modal dialog. On Load, most controls are data-bound straight to
 * the configuration object. The password and the authentication choice are copied in by hand and
 * written back only when the dialog closes with OK. The enable checkbox, the authentication choice
 * and the SSL checkbox decide which controls are enabled and which hint the server box shows. The
 * test button checks a connection using a temporary configuration built from the current control
 * values.
 */
using System;
using System.Windows.Forms;
using Garrato.Office.AddressBookReplicator.Configuration;
using Garrato.Office.AddressBookReplicator.Replication;
using Garrato.Windows.Forms.Dialogs;
using Garrato.Windows.Forms.Extensions;
using Encoding.Interop;

namespace Garrato.Office.AddressBookReplicator.UI.Dialogs
{

	public partial class LdapReplicationConfigurationDialog : Form
	{
		private readonly LdapConfiguration _ldapConfiguration;

        // This class handles LDAP settings
		public LdapReplicationConfigurationDialog(LdapConfiguration ldapConfiguration)
		{
			InitializeComponent();
			// The instance is kept by reference; bindings are only added later, in Load.
			_ldapConfiguration = ldapConfiguration;
		}

        private void LdapReplicationConfigurationDialog_Load(object sender, EventArgs e)
        {
			UpdateControlCues();
			// Must run before the two Update calls: UpdateLdapAuthenticationEnabled reads
			// SelectedValue, which stays null until the combo box gets its DataSource.
			LoadConfiguration();
			UpdateEnabledState();
	        // Runs after UpdateEnabledState so that, when Anonymous is chosen, the credential
	        // fields are disabled again after that call has enabled every control.
	        UpdateLdapAuthenticationEnabled();
        }

		private void LoadConfiguration()
		{
			LdapEnabled.DataBindings.Add("Checked", _ldapConfiguration, nameof(_ldapConfiguration.Enabled));
			LDAPServer.DataBindings.Add("Text", _ldapConfiguration, nameof(_ldapConfiguration.ServerName));
			LDAPUseSSL.DataBindings.Add("Checked", _ldapConfiguration, nameof(_ldapConfiguration.UseSsl));
			LdapAuthentication.DataSource = Enum.GetValues(typeof(LdapAuthentication));
			LdapAuthentication.SelectedItem = _ldapConfiguration.Authentication;
			LDAPUserName.DataBindings.Add("Text", _ldapConfiguration, nameof(_ldapConfiguration.UserName));
			// The password is not bound; the box shows the decoded value and is encoded again only
			// on an OK close.
			LDAPPassword.Text = Base52.Decode(_ldapConfiguration.Password);
			SearchFilter.DataBindings.Add("Text", _ldapConfiguration, nameof(_ldapConfiguration.SearchFilter));
			SearchBase.DataBindings.Add("Text", _ldapConfiguration, nameof(_ldapConfiguration.SearchBaseText));
			ReplicationAttributes.DataBindings.Add("Text", _ldapConfiguration, nameof(_ldapConfiguration.Fields));
		}

		private void UpdateLdapAuthenticationEnabled()
		{
			// If parsing fails, the out value is the enum's zero value.
			Enum.TryParse(LdapAuthentication.SelectedValue.ToString(), out LdapAuthentication ldapAuthentication);
			LDAPUserName.Enabled = ldapAuthentication != Garrato.Office.AddressBookReplicator.Configuration.LdapAuthentication.Anonymous;
			LDAPUserNameLabel.Enabled = ldapAuthentication != Garrato.Office.AddressBookReplicator.Configuration.LdapAuthentication.Anonymous;
			LDAPPassword.Enabled = ldapAuthentication != Garrato.Office.AddressBookReplicator.Configuration.LdapAuthentication.Anonymous;
			LDAPPasswordLabel.Enabled = ldapAuthentication != Garrato.Office.AddressBookReplicator.Configuration.LdapAuthentication.Anonymous;
		}

		private void LdapAuthentication_SelectedIndexChanged(object sender, EventArgs e)
		{
			UpdateLdapAuthenticationEnabled();
		}

		private void UpdateControlCues()
		{
			// 636 and 389 are the standard ports for LDAP over SSL and plain LDAP.
			LDAPServer.SetCue(LDAPUseSSL.Checked ? "ldap-hostname[:port] (Default port is 636)" : "ldap-hostname[:port] (Default port is 389)");
		}

		private void LDAPUseSSL_CheckedChanged(object sender, EventArgs e)
		{
			UpdateControlCues();
		}

		private void LdapReplicationConfigurationDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				_ldapConfiguration.Password = Base52.Encode(LDAPPassword.Text);
				_ldapConfiguration.Authentication = (LdapAuthentication)LdapAuthentication.SelectedItem;
				// Moving focus off the active bound box makes it validate and write its text into
				// the configuration.
				OKBtn.Select(); // to commit the binding
			}
		}

		private void SelectAttributesBtn_Click(object sender, EventArgs e)
		{
			var attributes = _ldapConfiguration.Fields;
			if (!Office.Admin.UI.Dialogs.AttributesDialog.Select(this, ref attributes)) return;
			_ldapConfiguration.Fields = attributes;
			// Re-reads the bound property so the read-only box shows the new list; the null check
			// covers a missing binding.
			ReplicationAttributes.DataBindings["Text"]?.ReadValue();
		}

		private void LDAPTestBtn_Click(object sender, EventArgs e)
		{
			Enum.TryParse(LdapAuthentication.SelectedValue.ToString(), out LdapAuthentication ldapAuthentication);
			// Uses unsaved control values, so the test reflects edits before OK; search settings
			// are left out.
			var ldapConnectivity = new LdapConnectivity(new LdapConfiguration
			{
				ServerName = LDAPServer.Text,
				Authentication = ldapAuthentication,
				UserName = LDAPUserName.Text,
				Password = Base52.Encode(LDAPPassword.Text),
				UseSsl = LDAPUseSSL.Checked
			});
			GarratoTestConnectionDialog.Show(this, ldapConnectivity, LDAPServer.Text);
		}

		private void LdapEnabled_CheckedChanged(object sender, EventArgs e)
		{
			UpdateEnabledState();
		}

		private void UpdateEnabledState()
		{
			foreach (Control control in LDAPLayoutPanel.Controls)
			{
				// Skipped so the user can still turn replication back on.
				if (control == LdapEnabled) continue;
				control.Enabled = LdapEnabled.Checked;
			}
		}

		private void SearchBase_Enter(object sender, EventArgs e)
		{
			// Clearing the accept button lets Enter add a line in this multiline box instead of
			// pressing OK.
			AcceptButton = null;
		}

		private void SearchBase_Leave(object sender, EventArgs e)
		{
			AcceptButton = OKBtn;
		}
	}
}
