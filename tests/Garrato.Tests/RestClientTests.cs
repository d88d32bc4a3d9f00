/*
 * Tests GarratoAddressBookUploader against a local cloud service started by CloudStandIn.Start,
 * which accepts one user and password. The cases are the change counts across two uploads, a
 * failed sign-in, a refused upload, an unreachable address and configuration validation.
 * Configuration builds the settings each uploader gets, with the password stored through
 * Base52.Encode. Entry builds an entry carrying one title field.
 */
using System;
using System.Configuration;
using System.Net.Http;
using System.Threading.Tasks;
using Encoding.Interop;
using Garrato.Net.RestClient.Exceptions;
using Garrato.Net.RestClient.GarratoCloud;
using Garrato.Office.AddressBookReplicator.Model;
using Garrato.Office.AddressBookReplicator.Replication;
using Xunit;

namespace Garrato.Tests
{
    /// <summary>
    /// Sign-in and upload to the cloud through GarratoAddressBookUploader, against the cloud stand-in.
    /// </summary>
    public class RestClientTests
    {
        /// <summary>
        /// AuthenticationUrl defaults to empty. RejectedUploadCarriesTheResponseBody points it at a
        /// second service, so the token comes from somewhere else.
        /// </summary>
        private static GarratoConfiguration Configuration(string serviceUrl, string password, string authenticationUrl = "")
        {
            return new GarratoConfiguration
            {
                ServiceUrl = serviceUrl,
                AuthenticationUrl = authenticationUrl,
                UserName = "office@example.org",
                Password = Base52.Encode(password)
            };
        }

        private static AddressBookEntry Entry(string mail, string name, string title)
        {
            // The title field lets a test change an entry's content, as Bob's second upload does,
            // without changing its mail.
            return new AddressBookEntry { Mail = mail, DisplayName = name, Fields = { new Field { Name = "title", Value = title } } };
        }

        [Fact]
        public async Task TwoUploadsInARowReportTheChangesBetweenThem()
        {
            using (var cloud = CloudStandIn.Start("office@example.org", "pa ss&word"))
            {
                // One service keeps the book between the calls, so the second upload's counts are
                // measured against what the first left there.
                var uploader = new GarratoAddressBookUploader(Configuration(cloud.Url, "pa ss&word"));

                var first = await uploader.UploadAsync(new AddressBook
                {
                    Entry("ann@example.org", "Ann", "Sales"),
                    Entry("bob@example.org", "Bob", "Support"),
                    Entry("carl@example.org", "Carl", "Sales")
                });
                // Ann only changes the case of her mail, Bob his title; Carl leaves and Dora joins.
                var second = await uploader.UploadAsync(new AddressBook
                {
                    Entry("ANN@example.org", "Ann", "Sales"),
                    Entry("bob@example.org", "Bob", "Head of Support"),
                    Entry("dora@example.org", "Dora", "Sales")
                });

                // Trace: the first upload adds all 3. The second adds Dora, updates Bob and
                // deletes Carl. Ann's upper-case mail counts as neither added nor updated, so
                // entries are matched by mail regardless of case.
                Assert.Equal(new ulong[] { 3, 0, 0 }, new[] { first.EntriesAdded, first.EntriesUpdated, first.EntriesDeleted });
                Assert.Equal(new ulong[] { 1, 1, 1 }, new[] { second.EntriesAdded, second.EntriesUpdated, second.EntriesDeleted });
                Assert.Equal(3, second.ImportLog.Count);
            }
        }

        [Fact]
        public async Task WrongPasswordFailsSignIn()
        {
            using (var cloud = CloudStandIn.Start("office@example.org", "secret"))
            {
                // This password differs from the one the service accepts, so sign-in fails before
                // the empty book is sent.
                var uploader = new GarratoAddressBookUploader(Configuration(cloud.Url, "wrong"));

                var e = await Assert.ThrowsAsync<AuthenticationException>(() => uploader.UploadAsync(new AddressBook()));

                // Only the prefix is checked; the rest of the message is not fixed by this test.
                Assert.StartsWith("Authentication request failed: ", e.Message);
            }
        }

        [Fact]
        public async Task RejectedUploadCarriesTheResponseBody()
        {
            // The token comes from the service named by AuthenticationUrl, which the address book
            // service does not know, so the upload is refused.
            using (var cloud = CloudStandIn.Start("office@example.org", "secret"))
            using (var otherCloud = CloudStandIn.Start("office@example.org", "secret"))
            {
                // Both services accept the same credentials, so sign-in against otherCloud
                // succeeds and only the upload to cloud is refused.
                var uploader = new GarratoAddressBookUploader(Configuration(cloud.Url, "secret", otherCloud.Url));

                var e = await Assert.ThrowsAsync<ApplicationException>(() => uploader.UploadAsync(new AddressBook { Entry("ann@example.org", "Ann", "Sales") }));

                // The message is fixed text followed by the raw JSON body that the service sent
                // back.
                Assert.Equal("Address book replication failed. {\"error\":\"invalid_token\"}", e.Message);
            }
        }

        [Fact]
        public async Task UnreachableServiceThrows()
        {
            string url;
            // The service stops when this using block ends, which leaves a URL with nothing
            // listening. The request itself then fails with HttpRequestException, not with an
            // authentication or upload error.
            using (var cloud = CloudStandIn.Start("office@example.org", "secret"))
            {
                url = cloud.Url;
            }
            var uploader = new GarratoAddressBookUploader(Configuration(url, "secret"));

            await Assert.ThrowsAsync<HttpRequestException>(() => uploader.UploadAsync(new AddressBook()));
        }

        [Fact]
        public void ConfigurationWithoutPasswordIsInvalid()
        {
            // Only the password is left empty, so Validate's message names that setting.
            var configuration = Configuration("https://cloud.example.org/", "");

            var e = Assert.Throws<ConfigurationErrorsException>(() => configuration.Validate());

            Assert.Equal("Configuration missing: Garrato Password", e.Message);
        }
    }
}
