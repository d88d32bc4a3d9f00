using Garrato.Office.AddressBookReplicator.Configuration;
using System;
using System.Threading.Tasks;

namespace Garrato.Office.AddressBookReplicator.Replication
{
   public static class NoSearchReplicatorExecutor
   {
      // Executes LDAP-free replication
      public static async Task ExecuteAsync(string configFileName, string uploadFileName)
      {
         ReplicatorConfiguration configuration = ReplicatorConfiguration.LoadFromJson(configFileName);
         var replicator = new Replicator(new NoSearchReplicator(), new GarratoAddressBookUploader(configuration.Garrato));

         // Only the upload settings are validated; the directory settings are not used for a
         // search.
         configuration.Garrato.Validate();

         // Mutates the loaded configuration; it is not saved back to the file.
         configuration.Ldap.ServerName = uploadFileName;                    // Position the JSON address book to upload in the location where the search otherwise would use the LDAP DNS name
         await replicator.ExecuteAsync(configuration);
      }
   }
}
