namespace Garrato.Office.AddressBookReplicator.UI.Dialogs
{
	partial class LdapReplicationConfigurationDialog
	{
		private System.ComponentModel.IContainer components = null;
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LdapReplicationConfigurationDialog));
			this.panel1 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.LDAPLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
			this.LdapEnabled = new System.Windows.Forms.CheckBox();
			this.LDAPServerURL = new System.Windows.Forms.Label();
			this.LDAPServer = new System.Windows.Forms.TextBox();
			this.LDAPUseSSL = new System.Windows.Forms.CheckBox();
			this.LDAPUserNameLabel = new System.Windows.Forms.Label();
			this.LDAPUserName = new System.Windows.Forms.TextBox();
			this.LDAPPassword = new System.Windows.Forms.TextBox();
			this.LDAPPasswordLabel = new System.Windows.Forms.Label();
			this.SearchFilter = new System.Windows.Forms.TextBox();
			this.AttributeInfoLabel = new System.Windows.Forms.Label();
			this.SearchFilterLabel = new System.Windows.Forms.Label();
			this.LDAPAttributesLabel = new System.Windows.Forms.Label();
			this.SearchBasesLabel = new System.Windows.Forms.Label();
			this.SearchBase = new System.Windows.Forms.TextBox();
			this.ReplicationAttributes = new System.Windows.Forms.TextBox();
			this.SelectAttributesBtn = new Garrato.Windows.Forms.Controls.GarratoButton();
			this.LDAPTestBtn = new Garrato.Windows.Forms.Controls.GarratoButton();
			this.ButtonPanel = new System.Windows.Forms.FlowLayoutPanel();
			this.CancelBtn = new Garrato.Windows.Forms.Controls.GarratoButton();
			this.OKBtn = new Garrato.Windows.Forms.Controls.GarratoButton();
			this.LdapAuthentication = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.LDAPLayoutPanel.SuspendLayout();
			this.ButtonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(67)))), ((int)(((byte)(92)))));
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.ForeColor = System.Drawing.Color.White;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(907, 158);
			this.panel1.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(15, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(350, 29);
			this.label1.TabIndex = 0;
			this.label1.Text = "LDAP Replication Configuration";
			// 
			// LDAPLayoutPanel
			// 
			this.LDAPLayoutPanel.AutoSize = true;
			this.LDAPLayoutPanel.ColumnCount = 4;
			this.LDAPLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 225F));
			this.LDAPLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 112F));
			this.LDAPLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.LDAPLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 188F));
			this.LDAPLayoutPanel.Controls.Add(this.LdapEnabled, 0, 0);
			this.LDAPLayoutPanel.Controls.Add(this.LDAPServerURL, 0, 1);
			this.LDAPLayoutPanel.Controls.Add(this.LDAPServer, 1, 1);
			this.LDAPLayoutPanel.Controls.Add(this.LDAPUserNameLabel, 1, 4);
			this.LDAPLayoutPanel.Controls.Add(this.LDAPUserName, 2, 4);
			this.LDAPLayoutPanel.Controls.Add(this.LDAPPassword, 2, 5);
			this.LDAPLayoutPanel.Controls.Add(this.LDAPPasswordLabel, 1, 5);
			this.LDAPLayoutPanel.Controls.Add(this.SearchFilter, 1, 6);
			this.LDAPLayoutPanel.Controls.Add(this.AttributeInfoLabel, 1, 9);
			this.LDAPLayoutPanel.Controls.Add(this.SearchFilterLabel, 0, 6);
			this.LDAPLayoutPanel.Controls.Add(this.LDAPAttributesLabel, 0, 8);
			this.LDAPLayoutPanel.Controls.Add(this.SearchBasesLabel, 0, 7);
			this.LDAPLayoutPanel.Controls.Add(this.SearchBase, 1, 7);
			this.LDAPLayoutPanel.Controls.Add(this.ReplicationAttributes, 1, 8);
			this.LDAPLayoutPanel.Controls.Add(this.SelectAttributesBtn, 3, 8);
			this.LDAPLayoutPanel.Controls.Add(this.LDAPTestBtn, 3, 1);
			this.LDAPLayoutPanel.Controls.Add(this.LdapAuthentication, 2, 3);
			this.LDAPLayoutPanel.Controls.Add(this.label2, 1, 3);
			this.LDAPLayoutPanel.Controls.Add(this.LDAPUseSSL, 2, 2);
			this.LDAPLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LDAPLayoutPanel.Location = new System.Drawing.Point(0, 158);
			this.LDAPLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
			this.LDAPLayoutPanel.Name = "LDAPLayoutPanel";
			this.LDAPLayoutPanel.Padding = new System.Windows.Forms.Padding(9, 10, 9, 10);
			this.LDAPLayoutPanel.RowCount = 10;
			this.LDAPLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.LDAPLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.LDAPLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.LDAPLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.LDAPLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.LDAPLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.LDAPLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.LDAPLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.LDAPLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
			this.LDAPLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
			this.LDAPLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 31F));
			this.LDAPLayoutPanel.Size = new System.Drawing.Size(907, 592);
			this.LDAPLayoutPanel.TabIndex = 1;
			// 
			// LdapEnabled
			// 
			this.LdapEnabled.AutoSize = true;
			this.LDAPLayoutPanel.SetColumnSpan(this.LdapEnabled, 4);
			this.LdapEnabled.Location = new System.Drawing.Point(12, 15);
			this.LdapEnabled.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.LdapEnabled.Name = "LdapEnabled";
			this.LdapEnabled.Size = new System.Drawing.Size(207, 24);
			this.LdapEnabled.TabIndex = 0;
			this.LdapEnabled.Text = "Enable LDAP replication";
			this.LdapEnabled.UseVisualStyleBackColor = true;
			this.LdapEnabled.CheckedChanged += new System.EventHandler(this.LdapEnabled_CheckedChanged);
			// 
			// LDAPServerURL
			// 
			this.LDAPServerURL.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LDAPServerURL.AutoSize = true;
			this.LDAPServerURL.Location = new System.Drawing.Point(9, 49);
			this.LDAPServerURL.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.LDAPServerURL.Name = "LDAPServerURL";
			this.LDAPServerURL.Size = new System.Drawing.Size(225, 45);
			this.LDAPServerURL.TabIndex = 0;
			this.LDAPServerURL.Text = "LDAP &Server";
			this.LDAPServerURL.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LDAPServer
			// 
			this.LDAPServer.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LDAPLayoutPanel.SetColumnSpan(this.LDAPServer, 2);
			this.LDAPServer.Location = new System.Drawing.Point(237, 49);
			this.LDAPServer.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.LDAPServer.Name = "LDAPServer";
			this.LDAPServer.Size = new System.Drawing.Size(470, 26);
			this.LDAPServer.TabIndex = 1;
			// 
			// LDAPUseSSL
			// 
			this.LDAPUseSSL.AutoSize = true;
			this.LDAPLayoutPanel.SetColumnSpan(this.LDAPUseSSL, 2);
			this.LDAPUseSSL.Location = new System.Drawing.Point(349, 99);
			this.LDAPUseSSL.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.LDAPUseSSL.Name = "LDAPUseSSL";
			this.LDAPUseSSL.Size = new System.Drawing.Size(99, 24);
			this.LDAPUseSSL.TabIndex = 2;
			this.LDAPUseSSL.Text = "Use SSL";
			this.LDAPUseSSL.UseVisualStyleBackColor = true;
			this.LDAPUseSSL.CheckedChanged += new System.EventHandler(this.LDAPUseSSL_CheckedChanged);
			// 
			// LDAPUserNameLabel
			// 
			this.LDAPUserNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LDAPUserNameLabel.AutoSize = true;
			this.LDAPUserNameLabel.Location = new System.Drawing.Point(234, 167);
			this.LDAPUserNameLabel.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.LDAPUserNameLabel.Name = "LDAPUserNameLabel";
			this.LDAPUserNameLabel.Size = new System.Drawing.Size(112, 20);
			this.LDAPUserNameLabel.TabIndex = 4;
			this.LDAPUserNameLabel.Text = "&User Name";
			this.LDAPUserNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LDAPUserName
			// 
			this.LDAPUserName.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LDAPUserName.Location = new System.Drawing.Point(349, 167);
			this.LDAPUserName.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.LDAPUserName.Name = "LDAPUserName";
			this.LDAPUserName.Size = new System.Drawing.Size(358, 26);
			this.LDAPUserName.TabIndex = 4;
			// 
			// LDAPPassword
			// 
			this.LDAPPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LDAPPassword.Location = new System.Drawing.Point(349, 203);
			this.LDAPPassword.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.LDAPPassword.Name = "LDAPPassword";
			this.LDAPPassword.PasswordChar = '*';
			this.LDAPPassword.Size = new System.Drawing.Size(358, 26);
			this.LDAPPassword.TabIndex = 5;
			this.LDAPPassword.UseSystemPasswordChar = true;
			// 
			// LDAPPasswordLabel
			// 
			this.LDAPPasswordLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LDAPPasswordLabel.AutoSize = true;
			this.LDAPPasswordLabel.Location = new System.Drawing.Point(234, 203);
			this.LDAPPasswordLabel.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.LDAPPasswordLabel.Name = "LDAPPasswordLabel";
			this.LDAPPasswordLabel.Size = new System.Drawing.Size(112, 20);
			this.LDAPPasswordLabel.TabIndex = 6;
			this.LDAPPasswordLabel.Text = "&Password";
			this.LDAPPasswordLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// SearchFilter
			// 
			this.SearchFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LDAPLayoutPanel.SetColumnSpan(this.SearchFilter, 2);
			this.SearchFilter.Location = new System.Drawing.Point(237, 239);
			this.SearchFilter.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.SearchFilter.Name = "SearchFilter";
			this.SearchFilter.Size = new System.Drawing.Size(470, 26);
			this.SearchFilter.TabIndex = 7;
			// 
			// AttributeInfoLabel
			// 
			this.AttributeInfoLabel.AutoSize = true;
			this.LDAPLayoutPanel.SetColumnSpan(this.AttributeInfoLabel, 2);
			this.AttributeInfoLabel.Location = new System.Drawing.Point(234, 467);
			this.AttributeInfoLabel.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.AttributeInfoLabel.Name = "AttributeInfoLabel";
			this.AttributeInfoLabel.Size = new System.Drawing.Size(452, 20);
			this.AttributeInfoLabel.TabIndex = 16;
			this.AttributeInfoLabel.Text = "Note: the \'cn\' (Name) and \'mail\' attributes are always replicated.";
			// 
			// SearchFilterLabel
			// 
			this.SearchFilterLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.SearchFilterLabel.AutoSize = true;
			this.SearchFilterLabel.Location = new System.Drawing.Point(9, 239);
			this.SearchFilterLabel.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.SearchFilterLabel.Name = "SearchFilterLabel";
			this.SearchFilterLabel.Size = new System.Drawing.Size(225, 20);
			this.SearchFilterLabel.TabIndex = 8;
			this.SearchFilterLabel.Text = "Search &Filter";
			this.SearchFilterLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LDAPAttributesLabel
			// 
			this.LDAPAttributesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LDAPAttributesLabel.AutoSize = true;
			this.LDAPAttributesLabel.Location = new System.Drawing.Point(9, 371);
			this.LDAPAttributesLabel.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.LDAPAttributesLabel.Name = "LDAPAttributesLabel";
			this.LDAPAttributesLabel.Size = new System.Drawing.Size(225, 20);
			this.LDAPAttributesLabel.TabIndex = 13;
			this.LDAPAttributesLabel.Text = "Replication Attributes";
			this.LDAPAttributesLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// SearchBasesLabel
			// 
			this.SearchBasesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.SearchBasesLabel.AutoSize = true;
			this.SearchBasesLabel.Location = new System.Drawing.Point(9, 275);
			this.SearchBasesLabel.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.SearchBasesLabel.Name = "SearchBasesLabel";
			this.SearchBasesLabel.Size = new System.Drawing.Size(225, 20);
			this.SearchBasesLabel.TabIndex = 10;
			this.SearchBasesLabel.Text = "Search &Base(s)";
			this.SearchBasesLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// SearchBase
			// 
			this.SearchBase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LDAPLayoutPanel.SetColumnSpan(this.SearchBase, 2);
			this.SearchBase.Location = new System.Drawing.Point(237, 275);
			this.SearchBase.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.SearchBase.Multiline = true;
			this.SearchBase.Name = "SearchBase";
			this.SearchBase.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.SearchBase.Size = new System.Drawing.Size(470, 86);
			this.SearchBase.TabIndex = 8;
			this.SearchBase.Text = "1\r\n2\r\n3\r\n4";
			this.SearchBase.Enter += new System.EventHandler(this.SearchBase_Enter);
			this.SearchBase.Leave += new System.EventHandler(this.SearchBase_Leave);
			// 
			// ReplicationAttributes
			// 
			this.ReplicationAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.LDAPLayoutPanel.SetColumnSpan(this.ReplicationAttributes, 2);
			this.ReplicationAttributes.Location = new System.Drawing.Point(237, 371);
			this.ReplicationAttributes.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.ReplicationAttributes.Multiline = true;
			this.ReplicationAttributes.Name = "ReplicationAttributes";
			this.ReplicationAttributes.ReadOnly = true;
			this.ReplicationAttributes.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.ReplicationAttributes.Size = new System.Drawing.Size(470, 86);
			this.ReplicationAttributes.TabIndex = 15;
			this.ReplicationAttributes.TabStop = false;
			this.ReplicationAttributes.Text = "1\r\n2\r\n3\r\n4";
			// 
			// SelectAttributesBtn
			// 
			this.SelectAttributesBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.SelectAttributesBtn.BackColor = System.Drawing.Color.White;
			this.SelectAttributesBtn.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(179)))), ((int)(((byte)(188)))));
			this.SelectAttributesBtn.BorderWidth = 1;
			this.SelectAttributesBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(67)))), ((int)(((byte)(92)))));
			this.SelectAttributesBtn.HotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(194)))), ((int)(((byte)(184)))));
			this.SelectAttributesBtn.IconType = Garrato.Windows.Forms.Fonts.IconType.Undefined;
			this.SelectAttributesBtn.Inverted = false;
			this.SelectAttributesBtn.Location = new System.Drawing.Point(714, 371);
			this.SelectAttributesBtn.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.SelectAttributesBtn.Name = "SelectAttributesBtn";
			this.SelectAttributesBtn.Size = new System.Drawing.Size(181, 40);
			this.SelectAttributesBtn.TabIndex = 9;
			this.SelectAttributesBtn.Text = "Select &Attributes...";
			this.SelectAttributesBtn.TextIconRelation = Garrato.Windows.Forms.Controls.TextIconRelation.Above;
			this.SelectAttributesBtn.Click += new System.EventHandler(this.SelectAttributesBtn_Click);
			// 
			// LDAPTestBtn
			// 
			this.LDAPTestBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.LDAPTestBtn.BackColor = System.Drawing.Color.White;
			this.LDAPTestBtn.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(179)))), ((int)(((byte)(188)))));
			this.LDAPTestBtn.BorderWidth = 1;
			this.LDAPTestBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(67)))), ((int)(((byte)(92)))));
			this.LDAPTestBtn.HotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(194)))), ((int)(((byte)(184)))));
			this.LDAPTestBtn.IconType = Garrato.Windows.Forms.Fonts.IconType.LinkExternal;
			this.LDAPTestBtn.Inverted = false;
			this.LDAPTestBtn.Location = new System.Drawing.Point(714, 49);
			this.LDAPTestBtn.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.LDAPTestBtn.Name = "LDAPTestBtn";
			this.LDAPTestBtn.Size = new System.Drawing.Size(181, 40);
			this.LDAPTestBtn.TabIndex = 6;
			this.LDAPTestBtn.Text = "&Test Connection";
			this.LDAPTestBtn.TextIconRelation = Garrato.Windows.Forms.Controls.TextIconRelation.Above;
			this.LDAPTestBtn.Click += new System.EventHandler(this.LDAPTestBtn_Click);
			// 
			// ButtonPanel
			// 
			this.ButtonPanel.AutoSize = true;
			this.ButtonPanel.Controls.Add(this.CancelBtn);
			this.ButtonPanel.Controls.Add(this.OKBtn);
			this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ButtonPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			this.ButtonPanel.Location = new System.Drawing.Point(0, 690);
			this.ButtonPanel.Margin = new System.Windows.Forms.Padding(0);
			this.ButtonPanel.Name = "ButtonPanel";
			this.ButtonPanel.Padding = new System.Windows.Forms.Padding(0, 10, 9, 10);
			this.ButtonPanel.Size = new System.Drawing.Size(907, 60);
			this.ButtonPanel.TabIndex = 2;
			// 
			// CancelBtn
			// 
			this.CancelBtn.BackColor = System.Drawing.Color.White;
			this.CancelBtn.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(179)))), ((int)(((byte)(188)))));
			this.CancelBtn.BorderWidth = 1;
			this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(67)))), ((int)(((byte)(92)))));
			this.CancelBtn.HotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(194)))), ((int)(((byte)(184)))));
			this.CancelBtn.IconType = Garrato.Windows.Forms.Fonts.IconType.Undefined;
			this.CancelBtn.Inverted = false;
			this.CancelBtn.Location = new System.Drawing.Point(757, 10);
			this.CancelBtn.Margin = new System.Windows.Forms.Padding(0);
			this.CancelBtn.Name = "CancelBtn";
			this.CancelBtn.Size = new System.Drawing.Size(141, 40);
			this.CancelBtn.TabIndex = 1;
			this.CancelBtn.Text = "&Cancel";
			this.CancelBtn.TextIconRelation = Garrato.Windows.Forms.Controls.TextIconRelation.Above;
			// 
			// OKBtn
			// 
			this.OKBtn.BackColor = System.Drawing.Color.White;
			this.OKBtn.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(157)))), ((int)(((byte)(179)))), ((int)(((byte)(188)))));
			this.OKBtn.BorderWidth = 1;
			this.OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.OKBtn.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(1)))), ((int)(((byte)(67)))), ((int)(((byte)(92)))));
			this.OKBtn.HotBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(81)))), ((int)(((byte)(194)))), ((int)(((byte)(184)))));
			this.OKBtn.IconType = Garrato.Windows.Forms.Fonts.IconType.Undefined;
			this.OKBtn.Inverted = false;
			this.OKBtn.Location = new System.Drawing.Point(607, 10);
			this.OKBtn.Margin = new System.Windows.Forms.Padding(0, 0, 9, 0);
			this.OKBtn.Name = "OKBtn";
			this.OKBtn.Size = new System.Drawing.Size(141, 40);
			this.OKBtn.TabIndex = 0;
			this.OKBtn.Text = "&OK";
			this.OKBtn.TextIconRelation = Garrato.Windows.Forms.Controls.TextIconRelation.Above;
			// 
			// LdapAuthentication
			// 
			this.LdapAuthentication.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LdapAuthentication.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.LdapAuthentication.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.LdapAuthentication.FormattingEnabled = true;
			this.LdapAuthentication.Location = new System.Drawing.Point(349, 131);
			this.LdapAuthentication.Name = "LdapAuthentication";
			this.LdapAuthentication.Size = new System.Drawing.Size(358, 28);
			this.LdapAuthentication.TabIndex = 17;
			this.LdapAuthentication.SelectedIndexChanged += new System.EventHandler(this.LdapAuthentication_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(234, 133);
			this.label2.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 20);
			this.label2.TabIndex = 18;
			this.label2.Text = "Authentication";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// LdapReplicationConfigurationDialog
			// 
			this.AcceptButton = this.OKBtn;
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSize = true;
			this.CancelButton = this.CancelBtn;
			this.ClientSize = new System.Drawing.Size(907, 750);
			this.Controls.Add(this.ButtonPanel);
			this.Controls.Add(this.LDAPLayoutPanel);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
			this.MinimumSize = new System.Drawing.Size(894, 720);
			this.Name = "LdapReplicationConfigurationDialog";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Garrato Connection Suite";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LdapReplicationConfigurationDialog_FormClosing);
			this.Load += new System.EventHandler(this.LdapReplicationConfigurationDialog_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.LDAPLayoutPanel.ResumeLayout(false);
			this.LDAPLayoutPanel.PerformLayout();
			this.ButtonPanel.ResumeLayout(false);
			this.ButtonPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TableLayoutPanel LDAPLayoutPanel;
		private System.Windows.Forms.TextBox ReplicationAttributes;
		private Windows.Forms.Controls.GarratoButton SelectAttributesBtn;
		private System.Windows.Forms.Label LDAPAttributesLabel;
		private System.Windows.Forms.TextBox SearchBase;
		private System.Windows.Forms.Label SearchBasesLabel;
		private System.Windows.Forms.TextBox SearchFilter;
		private System.Windows.Forms.CheckBox LDAPUseSSL;
		private System.Windows.Forms.Label LDAPServerURL;
		private System.Windows.Forms.TextBox LDAPServer;
		private System.Windows.Forms.TextBox LDAPPassword;
		private System.Windows.Forms.Label LDAPPasswordLabel;
		private System.Windows.Forms.Label LDAPUserNameLabel;
		private System.Windows.Forms.TextBox LDAPUserName;
		private System.Windows.Forms.Label SearchFilterLabel;
		private Windows.Forms.Controls.GarratoButton LDAPTestBtn;
		private System.Windows.Forms.Label AttributeInfoLabel;
		private System.Windows.Forms.FlowLayoutPanel ButtonPanel;
		private Windows.Forms.Controls.GarratoButton CancelBtn;
		private Windows.Forms.Controls.GarratoButton OKBtn;
		private System.Windows.Forms.CheckBox LdapEnabled;
		private System.Windows.Forms.ComboBox LdapAuthentication;
		private System.Windows.Forms.Label label2;
    }
}
