/*
 * Validates the full configuration before building an LDAP-backed replicator with the Garrato
 * uploader and running it. Any validation or replication exception reaches Program, which records
 * the failure status.
 */
using System;
using System.Threading.Tasks;
using Garrato.Office.AddressBookReplicator.Configuration;
using Newtonsoft.Json;
using Garrato.Office.AddressBookReplicator.Model;

namespace Garrato.Office.AddressBookReplicator.Replication
{
   public static class ReplicatorExecutor
   {
      // Executes LDAP to OM replication
      public static async Task ExecuteAsync(ReplicatorConfiguration configuration)
      {
         configuration.Validate();
         var replicator = new Replicator(new LdapSearcher(), new GarratoAddressBookUploader(configuration.Garrato));
         await replicator.ExecuteAsync(configuration).ConfigureAwait(false);
      }
   }
}
