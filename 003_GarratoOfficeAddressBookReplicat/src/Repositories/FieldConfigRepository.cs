/*
 * Reads field name and label pairs from fields.json, resolved against the current working
 * directory, and returns them as a new list; a missing file throws.
 */
using Newtonsoft.Json;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Garrato.Office.AddressBookReplicator.Model;

namespace Garrato.Office.AddressBookReplicator.Repositories
{
   public static class FieldConfigRepository
   {
      public static IEnumerable<FieldConfig> GetFieldConfig()
      {
         string filepath = "fields.json";
         FieldConfigList config = JsonConvert.DeserializeObject<FieldConfigList>(File.ReadAllText(filepath));
         return config.ToList<FieldConfig>();
      }

   }
}
