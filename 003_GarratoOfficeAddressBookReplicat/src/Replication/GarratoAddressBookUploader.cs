/*
 * Uploads an address book to the configured cloud service over REST and returns the service's
 * counts of added, updated and deleted entries. Each call builds a new client authenticated with a
 * username/password flow, decoding the stored password first. It then posts the whole book in one
 * request. An error result or any non-200 status becomes an exception; otherwise the counts and
 * any import log are logged and the response data is returned.
 */
using Garrato.Net.RestClient;
using Garrato.Net.RestClient.Authentication;
using System.Threading.Tasks;
using Garrato.Net.RestClient.Interfaces;
using Garrato.Office.AddressBookReplicator.Configuration;
using Garrato.Office.AddressBookReplicator.Interfaces;
using Garrato.Office.AddressBookReplicator.Model;
using Serilog;
using Encoding.Interop;
using System;
using Garrato.Net.RestClient.GarratoCloud;

namespace Garrato.Office.AddressBookReplicator.Replication
{
    public class GarratoAddressBookUploader : IAddressBookUploader
    {
        private readonly GarratoConfiguration _configuration;

        public GarratoAddressBookUploader(GarratoConfiguration configuration)
        {
            _configuration = configuration;
        }

        public async Task<AddressBookReplicationResponse> UploadAsync(AddressBook addressBook)
        {
            Log.Information("Starting upload of addressbook to Garrato Cloud");

            var restClient = new RestClient(_configuration.ServiceUrl)
                .AuthenticateUsing(new GarratoUserNamePasswordFlow{ AuthenticationUrl = _configuration.AuthenticationUrl,UserName = _configuration.UserName,Password = Base52.Decode( _configuration.Password)})
                .LogUsing(Log.Information);

            // Raised to ten minutes so the single POST carrying the entire address book is not
            // abandoned while it is still running.
            restClient.Timeout = TimeSpan.FromMinutes(10);


            var result = await restClient.PostAsync<AddressBookReplicationResponse>("/api/v1/company/addressbook", addressBook).ConfigureAwait(false);

            // Either condition counts as failure, so even a transport success with another 2xx
            // status throws. The raw response body goes into the message, and any underlying
            // exception is kept as the inner exception.
            if (result.IsError || result.Code != 200)
            {
                throw new ApplicationException( $"Address book replication failed. {result.RawData}",result.Exception);
            }
            Log.Information( "Address book replicated. Entries added: {EntriesAdded} updated: {EntriesUpdated} deleted: {EntriesDeleted}",result.Data.EntriesAdded,result.Data.EntriesUpdated,result.Data.EntriesDeleted);
            if (result.Data.ImportLog.Count > 0)
            {
                Log.Information("Import Log: {ImportLog}",result.Data.ImportLog);
            }
            return result.Data;
        }
    }
}
