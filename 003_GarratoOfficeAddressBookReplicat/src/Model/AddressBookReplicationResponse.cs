/*
 * Result of an upload, stored as the Success part of the saved replication status, holding counts
 * and log lines.
 */
using System.Collections.Generic;

namespace Garrato.Office.AddressBookReplicator.Model
{
   public class AddressBookReplicationResponse
   {
      public List<string> ImportLog { get; set; } = new List<string>();
      public ulong EntriesAdded { get; set; }
      public ulong EntriesDeleted { get; set; }
      public ulong EntriesUpdated { get; set; }
   }
}
