/*
 * Runs one replication: it asks the searcher for an address book, optionally saves that book to
 * the log directory, hands it to the uploader and saves the uploader's response as a success
 * status. The searcher decides where the entries come from, so the same flow serves both the LDAP
 * search and the direct JSON upload.
 */
using System;
using System.Threading.Tasks;
using Garrato.Office.AddressBookReplicator.Configuration;
using Garrato.Office.AddressBookReplicator.Interfaces;
using Garrato.Office.AddressBookReplicator.Model;
using Newtonsoft.Json;
using System.IO;
using Garrato.Office.AddressBookReplicator.Repositories;
using Serilog;

namespace Garrato.Office.AddressBookReplicator.Replication
{
   // Uses one searcher to fetch entries and one uploader to upload the result
   public class Replicator
   {
      public Replicator(IAddressBookSearcher searcher, IAddressBookUploader uploader)
      {
         Searcher = searcher;
         Uploader = uploader;
      }

      public IAddressBookSearcher Searcher { get; }
      public IAddressBookUploader Uploader { get; }

      public async Task ExecuteAsync(ReplicatorConfiguration configuration)
      {
         // Searcher and uploader are checked on every run because the constructor accepts nulls.
         if (Searcher == null || Uploader == null)
            throw new ApplicationException("Replication: Searcher or Uploader not specified");

         // The Ldap.Enabled switch gates both modes, direct upload included; when it is off,
         // nothing is searched, uploaded or saved.
         if (!configuration.Ldap.Enabled)
         {
            Log.Information("Address book replication is disabled");
            return;
         }

         Log.Debug("Starting search");
         var addressBook = Searcher.Search(configuration.Ldap);
         Log.Debug("Search: found {EntriesFound} entries", addressBook.Count);
         SaveReplicationRequest(addressBook, configuration);

         Log.Debug("Starting upload");
         // Exceptions from search or upload propagate uncaught, so no success status is written
         // for a failed run.
         var response = await Uploader.UploadAsync(addressBook).ConfigureAwait(false);

            var status = new ReplicationStatus(response);
            status.SaveToJson(configuration.Logging.FileLog.LogDirectory);
            Log.Information("Address book replication done");

      }

      // Save latest replication request for search/address book mapping investigations
      private static void SaveReplicationRequest(AddressBook addressBook, ReplicatorConfiguration configuration)
      {
         // The saved file is overwritten on each run, and errors while writing it are only logged.
         if (!configuration.Logging.FileLog.LogLatestReplicationRequest)
            return;

         try
         {
            string path = Path.Combine(Environment.ExpandEnvironmentVariables(configuration.Logging.FileLog.LogDirectory), "last-replication-request.json");
            var json = JsonConvert.SerializeObject(addressBook, Formatting.Indented);
            File.WriteAllText(path, json);
            Log.Debug($"Latest replication request saved to {path}");
         }
         catch (Exception e)
         {
            Log.Error(e, "Unable to save latest replication request");
         }
      }

   }
}
