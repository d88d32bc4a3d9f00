/*
 * Tests the address book replicator end to end by starting its executable under mono with
 * ProgramData pointed at a fresh temp folder, then checking exit codes, the log file and the
 * status files. The remaining tests call the entry model, the configuration classes,
 * Program.GetExceptionMessages and Base52 directly. WriteConfiguration writes a settings file,
 * which a run reads through --config or from the default location. Log then reads back the one
 * dated log file that the runs of a test produced.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Encoding.Interop;
using Garrato.Office.AddressBookReplicator;
using Garrato.Office.AddressBookReplicator.Configuration;
using Garrato.Office.AddressBookReplicator.Model;
using Newtonsoft.Json;
using Xunit;

namespace Garrato.Tests
{
    /// <summary>
    /// The replicator's runs, each started as the README does, and the rules they rest on.
    /// </summary>
    public class ReplicatorTests
    {
        /// <summary>
        /// Path.GetRandomFileName gives a fresh name, and xUnit builds a new instance for each
        /// test, so every test gets its own ProgramData. The folder is only named here, not
        /// created.
        /// </summary>
        private readonly string _programData = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// The replicator writes replicator-*.log, replication-status.json and
        /// replication-success.json into this folder under ProgramData.
        /// </summary>
        private string LogFolder => Path.Combine(_programData, "Garrato", "Logs", "Replicator");

        /// <summary>
        /// Single throws unless exactly one log file matches. A test that runs the replicator twice
        /// therefore relies on both runs writing to the same dated file. The text is read again on
        /// every access, so it always includes the latest run.
        /// </summary>
        private string Log => File.ReadAllText(Directory.GetFiles(LogFolder, "replicator-*.log").Single());

        /// <summary>
        /// Runs `mono Garrato.Office.AddressBookReplicator.exe ARGS` from the output folder with
        /// ProgramData set to the given folder, and returns its exit code.
        /// </summary>
        internal static int RunReplicator(string programData, string arguments)
        {
            // The arguments go over as one string, so the caller must quote any path that may
            // contain spaces, as the tests do with config and book.
            var startInfo = new ProcessStartInfo("mono", "Garrato.Office.AddressBookReplicator.exe " + arguments)
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // Only the child process sees this ProgramData, so its default settings file and its
            // logs are looked up under the test's folder.
            startInfo.EnvironmentVariables["ProgramData"] = programData;
            using (var process = Process.Start(startInfo))
            {
                // Standard output is redirected, so it has to be drained before waiting. Otherwise
                // a full pipe could block the child, and WaitForExit would never return.
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        /// <summary>
        /// Writes settings with a fixed cloud user and password, the password stored through
        /// Base52.Encode, and returns the file's path. By default the file is Replicator.json
        /// directly under _programData, not the Garrato/Config location that a run without --config
        /// reads.
        /// </summary>
        private string WriteConfiguration(string serviceUrl, bool ldapEnabled, string path = null)
        {
            var configuration = new ReplicatorConfiguration();
            configuration.Garrato.ServiceUrl = serviceUrl;
            configuration.Garrato.UserName = "office@example.org";
            configuration.Garrato.Password = Base52.Encode("secret");
            configuration.Ldap.Enabled = ldapEnabled;
            path = path ?? Path.Combine(_programData, "Replicator.json");
            // SaveToJson creates missing folders (see
            // ConfigurationLoadsNullSectionsAsDefaultsAndSavesIntoANewFolder), so _programData
            // need not exist yet.
            ReplicatorConfiguration.SaveToJson(configuration, path);
            return path;
        }

        [Fact]
        public void DirectUploadSendsTheBookAndFailsOnAMissingOne()
        {
            // The cloud accepts only this user and password, which match what WriteConfiguration
            // stores, so the upload can sign in.
            using (var cloud = CloudStandIn.Start("office@example.org", "secret"))
            {
                // LDAP is enabled but has no server. A normal run fails on that (see the next
                // test), yet the --upload run below exits 0, so direct upload does not validate
                // the LDAP section.
                var config = WriteConfiguration(cloud.Url, true);
                var book = Path.Combine(_programData, "book.json");
                File.WriteAllText(book, JsonConvert.SerializeObject(new[]
                {
                    new AddressBookEntry { Mail = "ann@example.org", DisplayName = "Ann" },
                    new AddressBookEntry { Mail = "bob@example.org", DisplayName = "Bob" }
                }));

                // Two new mails sent into an empty cloud book give 2 added, 0 updated and 0
                // deleted.
                Assert.Equal(0, RunReplicator(_programData, $"--config \"{config}\" --upload \"{book}\""));
                Assert.Contains("Entries added: 2 updated: 0 deleted: 0", Log);

                // missing.json is resolved against the working directory, which is the output
                // folder, and no such file is there, so the run exits 1. Its failure goes into the
                // same dated log as the first run, which is why Log still finds a single file.
                Assert.Equal(1, RunReplicator(_programData, $"--config \"{config}\" --upload missing.json"));
                Assert.Contains("Direct upload replication failed: ", Log);
            }
        }

        [Fact]
        public void FailedRunWritesItsStatusAndKeepsTheLastSuccess()
        {
            // Port 9 on loopback stands for an address that answers nothing. The run fails before
            // any upload anyway, because LDAP is enabled without a server.
            var config = WriteConfiguration("http://127.0.0.1:9/", true);
            Directory.CreateDirectory(LogFolder);
            var success = Path.Combine(LogFolder, "replication-success.json");
            // A record of an earlier success is planted first, so the test can show that a failed
            // run leaves it as it was.
            File.WriteAllText(success, "last good run");

            // Without --upload the run validates the LDAP section, and the missing server makes it
            // exit 1.
            Assert.Equal(1, RunReplicator(_programData, $"--config \"{config}\""));

            // The status file is read as a plain dictionary, so the test depends only on its
            // Failure key. That text is the "Replication failed" prefix joined to the exception
            // message, in the way GetExceptionMessages joins them.
            var status = JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(Path.Combine(LogFolder, "replication-status.json")));
            Assert.Equal("Replication failed: Configuration missing: LDAP Server", status["Failure"]);
            Assert.Equal("last good run", File.ReadAllText(success));
        }

        [Fact]
        public void WithoutConfigTheDefaultFileIsReadAndADisabledRunUploadsNothing()
        {
            // The cloud address answers nothing: an upload would fail the run.
            WriteConfiguration("http://127.0.0.1:9/", false, Path.Combine(_programData, "Garrato", "Config", "Replicator.json"));

            // With no arguments the replicator reads Garrato/Config/Replicator.json under
            // ProgramData. Exit code 0 with LDAP disabled shows it neither tried the unanswering
            // address nor wrote a status file.
            Assert.Equal(0, RunReplicator(_programData, ""));
            Assert.Contains("Address book replication is disabled", Log);
            Assert.False(File.Exists(Path.Combine(LogFolder, "replication-status.json")));
        }

        [Fact]
        public void EntriesNeedNameAndMailAndLongValuesAreTruncated()
        {
            var book = new AddressBook();
            // Both display name and mail are required. An Invalid entry is not added, which
            // Assert.Single below confirms after three AddEntry calls.
            Assert.Equal(ValidationState.Invalid, book.AddEntry(new AddressBookEntry { Mail = "a@example.org" }, null));
            Assert.Equal(ValidationState.Invalid, book.AddEntry(new AddressBookEntry { DisplayName = "A" }, null));
            // Traced limits: a 250-character name is cut to 200 and a 120-character mail to 100.
            // The entry is still added and reported as Truncated.
            var entry = new AddressBookEntry { DisplayName = new string('n', 250), Mail = new string('m', 120) };
            Assert.Equal(ValidationState.Truncated, book.AddEntry(entry, null));
            Assert.Equal(200, entry.DisplayName.Length);
            Assert.Equal(100, entry.Mail.Length);
            Assert.Single(book);

            // A name made only of whitespace counts as missing, so the field is Invalid and not
            // kept.
            Assert.Equal(ValidationState.Invalid, entry.AddField(" ", "value", null));
            // Field limits: 120 characters of name become 100 and 1000 characters of value become
            // 950. Single shows that the invalid field above was not added.
            Assert.Equal(ValidationState.Truncated, entry.AddField(new string('f', 120), new string('v', 1000), null));
            Assert.Equal(100, entry.Fields.Single().Name.Length);
            Assert.Equal(950, entry.Fields.Single().Value.Length);
        }

        [Theory]
        [InlineData("ServerName", "LDAP Server")]
        [InlineData("SearchFilter", "LDAP Search Filter")]
        [InlineData("SearchBase", "LDAP Search Base")]
        [InlineData("UserName", "LDAP User Name")]
        [InlineData("Password", "LDAP Password")]
        public void LdapValidationNamesWhatIsMissing(string missing, string message)
        {
            // Every checked setting is filled in except SearchFilter, which keeps its default.
            // Blanking one setting per case therefore makes the message name only that setting.
            var ldap = new LdapConfiguration
            {
                ServerName = "ldap", SearchBaseText = "dc=example", Authentication = LdapAuthentication.Basic,
                UserName = "cn=reader", Password = Base52.Encode("secret")
            };
            // SearchBase is emptied as a collection with Clear. Each other case sets its named
            // string property to an empty string by reflection.
            if (missing == "SearchBase")
                ldap.SearchBase.Clear();
            else
                typeof(LdapConfiguration).GetProperty(missing).SetValue(ldap, "");

            Assert.Equal("Configuration missing: " + message, Assert.Throws<ConfigurationErrorsException>(() => ldap.Validate()).Message);

            // Neither a disabled section nor an anonymous bind checks the credentials.
            ldap.Enabled = false;
            // With Enabled false, Validate returns without throwing even though a setting is
            // blank.
            ldap.Validate();
            if (missing == "UserName" || missing == "Password")
            {
                ldap.Enabled = true;
                ldap.Authentication = LdapAuthentication.Anonymous;
                // An anonymous bind skips only the user name and password checks. The other
                // blanked settings would still throw, so only these two cases are tried here.
                ldap.Validate();
            }
        }

        [Fact]
        public void ConfigurationLoadsNullSectionsAsDefaultsAndSavesIntoANewFolder()
        {
            var path = Path.Combine(_programData, "new", "Replicator.json");
            Directory.CreateDirectory(_programData);
            var nullSections = Path.Combine(_programData, "null.json");
            // All three sections are JSON null. They must load as default objects, or the property
            // reads below would throw on null.
            File.WriteAllText(nullSections, "{\"Garrato\": null, \"Ldap\": null, \"Logging\": null}");

            var configuration = ReplicatorConfiguration.LoadFromJson(nullSections);
            // The target folder "new" does not exist yet, so this save shows that SaveToJson
            // creates it.
            ReplicatorConfiguration.SaveToJson(configuration, path);

            var loaded = ReplicatorConfiguration.LoadFromJson(path);
            // Defaults that survive a save and a load: an empty ServiceUrl, LDAP enabled, and a
            // daily log name built from year, month and day placeholders.
            Assert.Equal("", loaded.Garrato.ServiceUrl);
            Assert.True(loaded.Ldap.Enabled);
            Assert.EndsWith("replicator-{date:format=yyyy}{date:format=MM}{date:format=dd}.log", loaded.Logging.FileLog.FilePath);
        }

        [Fact]
        public void ExceptionMessagesAreJoinedDownTheChainSkippingEmptyOnes()
        {
            // The middle exception has an empty message, so it is skipped, and the remaining
            // messages follow the prefix, joined by ": ".
            var e = new ApplicationException("Bind error", new Exception("", new TimeoutException("Timeout")));

            Assert.Equal("Replication failed: Bind error: Timeout", Program.GetExceptionMessages("Replication failed", e));
        }

        [Fact]
        public void Base52KeepsTextAsLettersAndGivesItBack()
        {
            // The inputs cover plain ASCII, non-ASCII letters, a space, symbols, a euro sign and a
            // NUL character. Each must encode to letters only and decode back unchanged.
            foreach (var text in new[] { "secret", "pä ss&wörd €", "\0" })
            {
                var encoded = Base52.Encode(text);
                Assert.Matches("^[A-Za-z]+$", encoded);
                Assert.Equal(text, Base52.Decode(encoded));
            }
            // Null encodes to an empty string, and an empty string decodes to an empty string.
            Assert.Equal("", Base52.Encode(null));
            Assert.Equal("", Base52.Decode(""));
        }
    }
}
