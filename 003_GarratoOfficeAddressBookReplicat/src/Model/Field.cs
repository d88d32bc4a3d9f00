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

         // Values within 950 characters return Valid straight away, so long names in such fields
         // are never shortened.
         if (string.IsNullOrWhiteSpace(Value) || Value.Length <= MaxFieldValueLength)
            return ValidationState.Valid;

         if (Name.Length > MaxFieldNameLength)
         {
            logger?.Invoke($"Field name '{Name}' will be truncated to {MaxFieldNameLength} characters");
            Name = Name.Substring(0, MaxFieldNameLength);
         }

         // Always true here, since a null value returned Valid above.
         if (Value != null)
         {
            Value = Value.Substring(0, MaxFieldValueLength);
            logger?.Invoke($"Field value for '{Name}' will be truncated to {MaxFieldValueLength} characters");
         }

         return ValidationState.Truncated;
      }
   }
}
