using Garrato.Office.AddressBookReplicator.Configuration;
using Garrato.Office.AddressBookReplicator.Model;

namespace Garrato.Office.AddressBookReplicator.Interfaces
{
  
   // Status of an address book search
   public struct SearchStatus
   {
      /// <summary>
      /// Added up over the search bases by LdapSearcher, so it holds the total of all bases
      /// searched.
      /// </summary>
      public ulong EntriesFound { get; set; }
      /// <summary>
      /// Counted separately from found entries; ignored entries are included in EntriesFound.
      /// </summary>
      public ulong EntriesIgnored { get; set; }               // Number of entries found but ignored by e.g. missing name attribute
      public ulong FieldsTruncated { get; set; }              // Number of entries fields truncated because they were too long
   }
}
