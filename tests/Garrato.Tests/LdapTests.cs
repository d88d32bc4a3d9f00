using System;
using System.DirectoryServices.Protocols;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Encoding.Interop;
using Garrato.Office.AddressBookReplicator.Configuration;
using Garrato.Office.AddressBookReplicator.Replication;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Garrato.Tests
{
    /// <summary>
    /// The replicator's run, Test Connection and LdapSearcher's mapping, against the directory stand-in
    /// (sample.ldif: four people with mail over two search bases, one without mail, one long description).
    /// </summary>
    public class LdapTests
    {
        private static LdapConfiguration Ldap(DirectoryStandIn directory, string password)
        {
            // Fields names the extra attributes copied to each entry. The searcher test expects an
            // entry to carry only those attributes it actually has.
            return new LdapConfiguration
            {
                ServerName = directory.Server,
                Authentication = LdapAuthentication.Basic,
                UserName = DirectoryStandIn.BindDn,
                Password = Base52.Encode(password),
                SearchBase = DirectoryStandIn.SearchBases.ToList(),
                SearchFilter = "(objectClass=inetOrgPerson)",
                Fields = "telephoneNumber,title,mobile,description"
            };
        }

        /// <summary>
        /// Writes Replicator.json under a fresh ProgramData, runs the replicator on it and returns the exit
        /// code and the status file.
        /// </summary>
        private static (int, JObject) Run(string programData, LdapConfiguration ldap, string cloudUrl)
        {
            var configuration = new ReplicatorConfiguration { Ldap = ldap };
            configuration.Garrato.ServiceUrl = cloudUrl;
            configuration.Garrato.UserName = "office@example.org";
            configuration.Garrato.Password = Base52.Encode("cloud");
            var file = Path.Combine(programData, "Replicator.json");
            ReplicatorConfiguration.SaveToJson(configuration, file);
            var code = ReplicatorTests.RunReplicator(programData, $"--config \"{file}\"");
            // The status file is read even when the run fails, because the failure test checks its
            // Failure text.
            return (code, JObject.Parse(File.ReadAllText(Path.Combine(Logs(programData), "replication-status.json"))));
        }

        private static string Logs(string programData)
        {
            return Path.Combine(programData, "Garrato", "Logs", "Replicator");
        }

        private static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        [Fact]
        public void RunUploadsTheDirectoryAndASecondRunItsChanges()
        {
            var programData = NewFolder();
            using (var directory = DirectoryStandIn.Start())
            using (var cloud = CloudStandIn.Start("office@example.org", "cloud"))
            {
                var (code, status) = Run(programData, Ldap(directory, DirectoryStandIn.BindPassword), cloud.Url);
                Assert.Equal(0, code);
                // Four, not five: the directory has one person without mail, who is not uploaded.
                Assert.Equal(4, (int)status["Success"]["EntriesAdded"]);
                Assert.True(File.Exists(Path.Combine(Logs(programData), "replication-success.json")));
                // The saved request is a JSON array with one element per uploaded entry.
                var request = JArray.Parse(File.ReadAllText(Path.Combine(Logs(programData), "last-replication-request.json")));
                Assert.Equal(4, request.Count);

                // Three change records: Frida is added with a mail address, Bob's title is
                // replaced, and Dora is deleted.
                directory.Change("dn: cn=Frida Fjeld,ou=Engineering,dc=example,dc=com\nchangetype: add\n" +
                    "objectClass: inetOrgPerson\ncn: Frida Fjeld\nsn: Fjeld\nmail: frida@example.com\n\n" +
                    "dn: cn=Bob Berg,ou=Sales,dc=example,dc=com\nchangetype: modify\nreplace: title\ntitle: Director\n\n" +
                    "dn: cn=Dora Dahl,ou=Engineering,dc=example,dc=com\nchangetype: delete\n");
                (code, status) = Run(programData, Ldap(directory, DirectoryStandIn.BindPassword), cloud.Url);
                Assert.Equal(0, code);
                // Each change record shows up as exactly one count. The change to Bob's title,
                // which is one of the configured Fields, is the update.
                Assert.Equal(new[] { 1, 1, 1 }, new[] { "EntriesAdded", "EntriesUpdated", "EntriesDeleted" }
                    .Select(name => (int)status["Success"][name]));
            }
        }

        [Fact]
        public void WrongBindPasswordExitsOneWithTheLdapError()
        {
            using (var directory = DirectoryStandIn.Start())
            {
                // No cloud runs on this URL; the bind failure is what the status reports.
                var (code, status) = Run(NewFolder(), Ldap(directory, "wrong"), "http://127.0.0.1:9/");
                Assert.Equal(1, code);
                // The LDAP server's message is kept after a fixed prefix, and the exit code is 1.
                Assert.Equal("Replication failed: Invalid credentials", (string)status["Failure"]);
            }
        }

        [Fact]
        public async Task TestConnectionSucceedsAndFaultsWithTheLdapErrorOnAWrongPassword()
        {
            using (var directory = DirectoryStandIn.Start())
            {
                // Test returns true when the bind succeeds. On a failed bind it throws the
                // LdapException rather than returning false.
                Assert.True(await new LdapConnectivity(Ldap(directory, DirectoryStandIn.BindPassword)).Test(null, CancellationToken.None));
                var fault = await Assert.ThrowsAsync<LdapException>(() =>
                    new LdapConnectivity(Ldap(directory, "wrong")).Test(null, CancellationToken.None));
                Assert.Equal("Invalid credentials", fault.Message);
            }
        }

        [Fact]
        public void SearcherMapsEveryBaseIgnoresEntriesWithoutMailAndTruncatesLongValues()
        {
            using (var directory = DirectoryStandIn.Start())
            {
                // Anonymous bind, so the empty password is never used.
                var ldap = Ldap(directory, "");
                ldap.Authentication = LdapAuthentication.Anonymous;
                var searcher = new LdapSearcher();
                var book = searcher.Search(ldap);

                // The mails are sorted before comparing, so the order of the bases and entries
                // does not matter. Dora is still present because this test has a directory of its
                // own.
                Assert.Equal(new[] { "alice@example.com", "bob@example.com", "dora@example.com", "erik@example.com" },
                    book.Select(entry => entry.Mail).OrderBy(mail => mail));
                var alice = book.Single(entry => entry.Mail == "alice@example.com");
                Assert.Equal("Alice Andersen", alice.DisplayName);
                // Two values of one attribute are joined with Environment.NewLine into a single
                // field.
                Assert.Equal("+47 22 00 00 01" + Environment.NewLine + "+47 22 00 00 11",
                    alice.Fields.Single(field => field.Name == "telephoneNumber").Value);
                // description is listed in Fields but Alice has none, so only the attributes she
                // has become fields.
                Assert.Equal(new[] { "mobile", "telephoneNumber", "title" }, alice.Fields.Select(field => field.Name).OrderBy(name => name));
                // Erik's long description is cut to 950 characters, and that cut is the one
                // counted in FieldsTruncated.
                Assert.Equal(950, book.Single(entry => entry.Mail == "erik@example.com").Fields.Single(field => field.Name == "description").Value.Length);
                // The person without mail is skipped and counted here.
                Assert.Equal(1UL, searcher.Status.EntriesIgnored);
                Assert.Equal(1UL, searcher.Status.FieldsTruncated);
            }
        }
    }
}
