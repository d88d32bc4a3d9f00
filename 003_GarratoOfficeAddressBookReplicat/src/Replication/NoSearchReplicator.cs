/*
 * Replaces the LDAP search by deserializing a whole address book from a JSON file whose path
 * arrives in the ServerName setting. Entries are taken as they are, without the name and mail
 * checks that the LDAP path applies. The status is therefore rebuilt on each call, with every
 * entry found and none ignored or truncated.
 */
using Garrato.Office.AddressBookReplicator.Configuration;
using Garrato.Office.AddressBookReplicator.Interfaces;
using Garrato.Office.AddressBookReplicator.Model;
using Newtonsoft.Json;
using Serilog;
using System;
using System.IO;

namespace Garrato.Office.AddressBookReplicator.Replication
{
   // Performs an LDAP-free search by reading the address book JSON file directly
   public class NoSearchReplicator : IAddressBookSearcher
   {
      private SearchStatus _status;
      public SearchStatus Status { get { return _status; } }

      public AddressBook Search(LdapConfiguration configuration)
      {
         Log.Debug("Starting JSON parse");
         var addressBook = JsonConvert.DeserializeObject<AddressBook>(File.ReadAllText(configuration.ServerName));
         Log.Debug("Search: found {EntriesFound} entries", addressBook.Count);
         _status.EntriesFound = (ulong)addressBook.Count;
         _status.EntriesIgnored = 0;
         _status.FieldsTruncated = 0;

         return addressBook;
      }
   }
}
