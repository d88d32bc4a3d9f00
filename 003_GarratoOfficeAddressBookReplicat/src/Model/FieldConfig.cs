/*
 * Pairs a field name with a display label; the list form is what fields.json deserializes into.
 */
using System.Collections.Generic;

namespace Garrato.Office.AddressBookReplicator.Model
{
   public class FieldConfig
   {
      public string Field { get; set; }
      public string Label { get; set; }
   }

   public class FieldConfigList : System.Collections.Generic.List<FieldConfig>
   {
   }
}
