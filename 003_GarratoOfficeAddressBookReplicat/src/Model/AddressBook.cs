/*
 * A list of entries that admits an entry only after its own Validate accepts it: truncated entries
 * are kept, while null or invalid ones are dropped.
 */
using System;
using System.Collections.Generic;

namespace Garrato.Office.AddressBookReplicator.Model
{
   public class AddressBook : List<AddressBookEntry>
   {
      public ValidationState AddEntry(AddressBookEntry entry, Action<string> logger)
      {
         if (entry == null)
            return ValidationState.Invalid;

         var state = entry.Validate(logger);
         if (state != ValidationState.Invalid)
            Add(entry);

         return state;
      }
   }
}
