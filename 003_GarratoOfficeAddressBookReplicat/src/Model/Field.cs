using System;

namespace Garrato.Office.AddressBookReplicator.Model
{
   // An additional named attribute of an address book entry
   public class Field
   {
      private const int MaxFieldNameLength = 100;                                // Specifies the maximum length of an address book entry field name
      private const int MaxFieldValueLength = 950;                               // Specifies the maximum length of an address book entry field value

      public string Name { get; set; }
      public string Value { get; set; }

      public ValidationState Validate(Action<string> logger)
      {
         if (string.IsNullOrWhiteSpace(Name))
         {
            logger?.Invoke("Field has no name, field will be ignored");
            return ValidationState.Invalid;
         }

         // A name within 100 characters and a value within 950 characters return Valid straight
         // away.
         if ((string.IsNullOrWhiteSpace(Value) || Value.Length <= MaxFieldValueLength)
             && Name.Length <= MaxFieldNameLength)
            return ValidationState.Valid;

         if (Name.Length > MaxFieldNameLength)
         {
            logger?.Invoke($"Field name '{Name}' will be truncated to {MaxFieldNameLength} characters");
            Name = Name.Substring(0, MaxFieldNameLength);
         }

         // Only a value over the limit is cut; a field that got here for its name may have none.
         if (Value != null && Value.Length > MaxFieldValueLength)
         {
            Value = Value.Substring(0, MaxFieldValueLength);
            logger?.Invoke($"Field value for '{Name}' will be truncated to {MaxFieldValueLength} characters");
         }

         return ValidationState.Truncated;
      }
   }
}
