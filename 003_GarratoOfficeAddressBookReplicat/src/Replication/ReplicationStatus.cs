/*
 * Records the outcome of one replication run, either a failure message or the uploader's response,
 * and writes it as indented JSON into the log directory. The status file is overwritten on every
 * save. A second, success file is written only when the run succeeded, so it keeps the last good
 * result.
 */
using System;
using System.IO;
using Garrato.Office.AddressBookReplicator.Model;
using Newtonsoft.Json;
using Serilog;

namespace Garrato.Office.AddressBookReplicator.Replication
{
   public class ReplicationStatus
   {
      private static readonly string replicationStatusFileName = "replication-status.json";                      // File to use to save replication status
      private static readonly string replicationSuccessFileName = "replication-success.json";                      // File to use to save latest successful replication

      /// <summary>
      /// Set at construction; when the status is loaded from JSON, the stored value replaces it.
      /// </summary>
      public DateTime Timestamp { get; set; } = DateTime.Now;
      public ReplicationStatus() { }
      public ReplicationStatus(string failure)
      {
         Failure = failure;
         Success = null;
      }
      public ReplicationStatus(AddressBookReplicationResponse response)
      {
         Failure = null;
         Success = response;
      }

      public string Failure { get; set; }
      public AddressBookReplicationResponse Success { get; set; }

      public static ReplicationStatus LoadFromJson(string directory)
      {
         // Environment variables in the directory are expanded, as in '%ProgramData%\Logs'; a
         // missing file yields null rather than an exception.
         string path = Path.Combine(Environment.ExpandEnvironmentVariables(directory), replicationStatusFileName);
         if (!File.Exists(path))
            return null;
         return JsonConvert.DeserializeObject<ReplicationStatus>(File.ReadAllText(path));
      }


      public void SaveToJson(string directory)
      {
         // Any write error is logged and swallowed, so saving the status never changes the outcome
         // or the exit code of the run.
         try
         {
            string path = Path.Combine(Environment.ExpandEnvironmentVariables(directory), replicationStatusFileName);
            string json = JsonConvert.SerializeObject(this, Formatting.Indented);
            File.WriteAllText(path, json);

            if (Success != null)
               File.WriteAllText(Path.Combine(Environment.ExpandEnvironmentVariables(directory), replicationSuccessFileName), json);
         }
         catch (Exception e)
         {
            Log.Error(e, "Unable to save replication status file");
         }
      }
   }
}
