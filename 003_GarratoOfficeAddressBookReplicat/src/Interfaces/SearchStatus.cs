using Garrato.Office.AddressBookReplicator.Configuration;
using Garrato.Office.AddressBookReplicator.Model;

namespace Garrato.Office.AddressBookReplicator.Interfaces
{
  
   // Status of an address book search
   public struct SearchStatus
   {
      /// <summary>
      /// Overwritten per search base by LdapSearcher, so it holds the count of the last base
      /// searched, not a total.
      /// </summary>
      public ulong EntriesFound { get; set; }
      /// <summary>
      /// Counted separately from found entries; ignored entries are included in EntriesFound.
      /// </summary>
      public ulong EntriesIgnored { get; set; }               // Number of entries found but ignored by e.g. missing name attribute
      public ulong FieldsTruncated { get; set; }              // Number of entries fields truncated because they were too long
   }
}
