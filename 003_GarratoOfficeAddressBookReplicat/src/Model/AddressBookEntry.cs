using System;
using System.Collections.Generic;

namespace Garrato.Office.AddressBookReplicator.Model
{
   // An address book entry consists of a (necessary) name, a (necessary) mail attribute and additional user defined attributes
   public class AddressBookEntry
   {
      private const int MaxEntryNameLength = 200;                             // Specifies the maximum length of the address book entry name
      private const int MaxEntryMailLength = 100;                             // Specifies the maximum length of the address book entry email field

      public string Mail { get; set; }
      public string DisplayName { get; set; }

      public List<Field> Fields { get; set; } = new List<Field>();

      public ValidationState AddField(string fieldName, string fieldValue, Action<string> logger)
      {
         var field = new Field { Name = fieldName, Value = fieldValue };
         var validationState = field.Validate(logger);
         if (validationState != ValidationState.Invalid)
            Fields.Add(field);
         return validationState;
      }

      /// <summary>
      /// Name is checked before mail, so an entry missing both reports only the missing name.
      /// </summary>
      public ValidationState Validate(Action<string> logger)
      {
         if (string.IsNullOrWhiteSpace(DisplayName))
         {
            logger?.Invoke("Entry has no name specified, entry will NOT be replicated");
            return ValidationState.Invalid;
         }

         if (string.IsNullOrWhiteSpace(Mail))
         {
            logger?.Invoke("Entry has no mail specified, entry will NOT be replicated");
            return ValidationState.Invalid;
         }

         var validationState = ValidationState.Valid;

         // Truncation changes the entry in place; e.g. a 250 character name keeps its first 200.
         if (DisplayName.Length > MaxEntryNameLength)
         {
            DisplayName = DisplayName.Substring(0, MaxEntryNameLength);
            logger?.Invoke($"Name for '{DisplayName}' has been truncated to {MaxEntryNameLength} characters");
            validationState = ValidationState.Truncated;
         }

         // Cap unreasonably long values
         if (Mail.Length > MaxEntryMailLength)
         {
            logger?.Invoke($"Mail attribute for '{DisplayName}' will be truncated to {MaxEntryMailLength} characters");
            Mail = Mail.Substring(0, MaxEntryMailLength);
            validationState = ValidationState.Truncated;
         }

         return validationState;
      }
   }
}
