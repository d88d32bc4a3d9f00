/*
 * Drives the control panel's MainForm and its dialogs the way a user would, by reading and setting
 * their private controls through reflection, then checks what the panel shows and what reaches the
 * configuration file. The constructor gives each test a new temp folder as ProgramData, and the
 * Logs\Replicator folder under it is where the status page test puts the replicator's files.
 * WithPanel opens the form and waits until its tiles are filled before the test acts. Tests that
 * need a configuration write it first with WriteConfiguration. Results are read back with Saved,
 * which loads the same default file that the dialogs' OK saves to.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Encoding.Interop;
using Garrato.Office.Admin.UI.Dialogs;
using Garrato.Office.AddressBookReplicator.Configuration;
using Garrato.Office.AddressBookReplicator.UI;
using Garrato.Office.AddressBookReplicator.UI.Dialogs;
using Garrato.Windows.Forms.Controls;
using Garrato.Windows.Forms.Styling;
using Xunit;

namespace Garrato.Tests
{
    /// <summary>
    /// The control panel: its tiles, the cloud, LDAP and attributes dialogs, and the status page,
    /// each test with a ProgramData of its own.
    /// </summary>
    public class ControlPanelTests : IDisposable
    {
        private const string CompleteConfiguration = @"{
  ""Garrato"": { ""ServiceUrl"": ""http://cloud.example.com/"", ""UserName"": ""office"", ""Password"": ""CLBxBvCKBxCM"" },
  ""Ldap"": { ""ServerName"": ""127.0.0.1:3890"", ""SearchBase"": [ ""dc=example,dc=com"" ], ""Authentication"": ""Anonymous"" }
}";

        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets a fresh random folder
        /// here.
        /// </summary>
        private readonly string _programData = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly string _logs;

        public ControlPanelTests()
        {
            // Set before any form or configuration code runs in the test. The variable stays set
            // after Dispose, until the next test's constructor replaces it.
            Environment.SetEnvironmentVariable("ProgramData", _programData);
            // The same Garrato\Logs\Replicator path under ProgramData that LdapTests reads the
            // replicator's status file from. The status page test writes its files here.
            _logs = Directory.CreateDirectory(Path.Combine(_programData, "Garrato", "Logs", "Replicator")).FullName;
        }

        public void Dispose()
        {
            // Deletes the folder and everything the test wrote into it, recursively.
            Directory.Delete(_programData, true);
        }

        private static T Field<T>(object owner, string name)
        {
            // Reads a non-public instance field declared on the owner's runtime type. If the name
            // is wrong, GetField returns null and GetValue throws NullReferenceException. Private
            // fields inherited from base classes are not found this way.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        private static string Status(MainForm form, string tile)
        {
            // The tiles are GarratoIconBox fields of the form. Status is the text the tests
            // compare, such as "Not configured".
            return Field<GarratoIconBox>(form, tile).Status;
        }

        /// <summary>
        /// Shows the panel as Program does, waits for its first refresh and runs action on it.
        /// </summary>
        private static void WithPanel(Action<MainForm> action)
        {
            Ui.Run(() =>
            {
                using (var form = new MainForm())
                {
                    form.Show();
                    // The LoggingBox status is the signal. The tile test expects "Configured
                    // [Information]" there whether or not a configuration file exists, so a
                    // non-empty value is expected in every test.
                    Ui.PumpUntil(() => Status(form, "LoggingBox") != "");
                    // The action runs inside the using block, so the form is disposed only after
                    // the action returns.
                    action(form);
                }
            });
        }

        private static void WriteConfiguration()
        {
            // The folder may not exist yet in a fresh ProgramData, so it is created first.
            Directory.CreateDirectory(Path.GetDirectoryName(ReplicatorConfiguration.DefaultConfigFile));
            File.WriteAllText(ReplicatorConfiguration.DefaultConfigFile, CompleteConfiguration);
        }

        private static ReplicatorConfiguration Saved()
        {
            return ReplicatorConfiguration.LoadFromJson(ReplicatorConfiguration.DefaultConfigFile);
        }

        [Theory]
        [InlineData(false, "Not configured", "Not configured")]
        [InlineData(true, "Configured [cloud.example.com]", "Configured [127.0.0.1:3890]")]
        public void TilesShowTheStateOfTheConfiguration(bool complete, string cloud, string ldap)
        {
            // Without a file, both tiles read "Not configured". With CompleteConfiguration, each
            // tile shows its host: "cloud.example.com" taken from the service URL, and the LDAP
            // server name with its port.
            if (complete)
            {
                WriteConfiguration();
            }

            var statuses = "";
            // The statuses are joined in tile order with "|" so that one assert compares all four.
            // The schedule and logging tiles read the same in both cases.
            WithPanel(form => statuses = string.Join("|", new[] { "GarratoCloudConfigBox", "LdapConfigBox", "ReplicationTaskBox", "LoggingBox" }.Select(tile => Status(form, tile))));

            Assert.Equal($"{cloud}|{ldap}|Not scheduled|Configured [Information]", statuses);
        }

        [Fact]
        public void CloudDialogOkSavesTheSettingsWithThePasswordEncoded()
        {
            WriteConfiguration();
            var status = "";
            WithPanel(form =>
            {
                // Registered before the click below, because that click is what opens the dialog.
                Ui.WhenOpen<GarratoCloudConfigurationDialog>(dialog =>
                {
                    // The dialog shows the stored password decoded, not the encoded text from the
                    // file.
                    Assert.Equal("secret", Field<TextBox>(dialog, "Password").Text);
                    Field<TextBox>(dialog, "ServiceUrl").Text = "https://garrato.example.org/book";
                    Field<TextBox>(dialog, "Password").Text = "new secret";
                    dialog.AcceptButton.PerformClick();
                });
                var tile = Field<GarratoIconBox>(form, "GarratoCloudConfigBox");
                Ui.Click(tile, new Point(10, 10));
                status = tile.Status;
            });

            var saved = Saved().Garrato;
            // UserName was not edited, so "office" from the file must survive the save.
            Assert.Equal("https://garrato.example.org/book office", $"{saved.ServiceUrl} {saved.UserName}");
            // The file keeps the password Base52-encoded. Comparing with Encode avoids depending
            // on the encoded text itself.
            Assert.Equal(Base52.Encode("new secret"), saved.Password);
            // The tile shows only the host: the scheme and the /book path are dropped.
            Assert.Equal("Configured [garrato.example.org]", status);
        }

        [Fact]
        public void LdapDialogOkSavesTheEditedSettings()
        {
            // No configuration file is written first, so every value saved here comes from the
            // dialog.
            var status = "";
            WithPanel(form =>
            {
                Ui.WhenOpen<LdapReplicationConfigurationDialog>(dialog =>
                {
                    Field<ComboBox>(dialog, "LdapAuthentication").SelectedItem = LdapAuthentication.Basic;
                    // Typed as a user would: each box has the focus while it changes, and the two
                    // search bases are set through Lines, which gives the "\n" that typing does.
                    foreach (var (name, lines) in new[] { ("LDAPServer", new[] { "ldap.example.com" }), ("SearchBase", DirectoryStandIn.SearchBases), ("LDAPUserName", new[] { "cn=reader" }), ("LDAPPassword", new[] { "read" }) })
                    {
                        var box = Field<TextBox>(dialog, name);
                        box.Focus();
                        box.Lines = lines;
                    }
                    Field<GarratoButton>(dialog, "OKBtn").PerformClick();
                });
                var tile = Field<GarratoIconBox>(form, "LdapConfigBox");
                Ui.Click(tile, new Point(10, 10));
                status = tile.Status;
            });

            // The password is stored encoded, so it is decoded for the comparison. The other three
            // values are stored as typed.
            var saved = Saved().Ldap;
            Assert.Equal("ldap.example.com Basic cn=reader read",
                $"{saved.ServerName} {saved.Authentication} {saved.UserName} {Base52.Decode(saved.Password)}");
            // The two lines of the SearchBase box become the two entries of the saved list, in
            // order.
            Assert.Equal(DirectoryStandIn.SearchBases, saved.SearchBase);
            Assert.Equal("Configured [ldap.example.com]", status);
        }

        [Theory]
        [InlineData(true, "givenName,employeeID,mobile")]
        [InlineData(false, "givenName,employeeID,sn")]
        public void AttributesDialogKeepsUnlistedAttributesAndChangesOnlyOnOk(bool ok, string expected)
        {
            // employeeID never appears among the checked items, so the dialog has no item for it,
            // yet it must survive both OK and Cancel. givenName and sn start checked.
            var attributes = "givenName,employeeID,sn";
            var result = false;
            var workingDirectory = Environment.CurrentDirectory;
            // fields.json is read from the working directory, the panel's output folder.
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(AttributesDialog).Assembly.Location);
            try
            {
                Ui.Run(() =>
                {
                    Ui.WhenOpen<AttributesDialog>(dialog =>
                    {
                        var list = Field<CheckedListBox>(dialog, "FieldList");
                        var items = list.Items.Cast<string>().ToList();
                        // Only attributes that have an item are checked, and they are shown by
                        // their display names.
                        Assert.Equal(new[] { "First Name (givenName)", "Last Name (sn)" }, list.CheckedItems.Cast<string>());
                        // On OK, sn is removed and mobile is added after the kept employeeID,
                        // giving "givenName,employeeID,mobile". On Cancel, attributes is left as
                        // it was and Select returns false.
                        list.SetItemChecked(items.IndexOf("Last Name (sn)"), false);
                        list.SetItemChecked(items.IndexOf("Mobile (mobile)"), true);
                        (ok ? dialog.AcceptButton : dialog.CancelButton).PerformClick();
                    });
                    // Select takes the attribute list by ref and returns whether the user
                    // accepted. A null owner is passed.
                    result = AttributesDialog.Select(null, ref attributes);
                });
            }
            finally
            {
                // The working directory is process-wide, so it is restored even when an assert
                // inside the dialog fails.
                Environment.CurrentDirectory = workingDirectory;
            }

            Assert.Equal(ok, result);
            Assert.Equal(expected, attributes);
        }

        [Fact]
        public void StatusPageShowsTheLastRunAndFollowsTheStatusFile()
        {
            var statusFile = Path.Combine(_logs, "replication-status.json");
            // The request file must be shown verbatim in the LatestReplicationRequest box.
            File.WriteAllText(Path.Combine(_logs, "last-replication-request.json"), "{ \"Entries\": [] }");
            // A successful run, whose three counts the status text must show.
            File.WriteAllText(statusFile, "{ \"Timestamp\": \"2024-05-01T10:00:00\", \"Success\": { \"EntriesAdded\": 3, \"EntriesUpdated\": 2, \"EntriesDeleted\": 1 } }");

            WithPanel(form =>
            {
                var text = Field<Label>(form, "ReplicationStatusText");
                var indicator = Field<Label>(form, "ReplicationStatusIndicator");
                // Assert.Matches takes a regular expression. This pattern has no special
                // characters, so it checks that the counts appear with the spacing the page uses.
                Assert.Matches("added 3 updated  2 deleted  1", text.Text);
                Assert.Equal(StyleManager.SuccessColor, indicator.BackColor);
                Assert.Equal("{ \"Entries\": [] }", Field<TextBox>(form, "LatestReplicationRequest").Text);

                // Rewriting the file while the panel is open must update the page without any
                // action on the form.
                File.WriteAllText(statusFile, "{ \"Timestamp\": \"2024-05-02T10:00:00\", \"Failure\": \"Directory unreachable\" }");
                // The failure message leads the status text, and the indicator switches to the
                // warning color.
                Ui.PumpUntil(() => text.Text.StartsWith("Directory unreachable"));
                Assert.Equal(StyleManager.WarningColor, indicator.BackColor);
            });
        }
    }
}
