/*
 * Entry point that parses options, loads the configuration and logging, makes sure only one
 * instance runs, then either runs the LDAP replication or uploads a JSON address book directly.
 * The exit code is 0 on success, 1 when replication or upload throws, and 2 when another instance
 * holds the named mutex. Configuration and logging are set up before the mutex check so that the
 * refusal can still be logged.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CommandLine;
using Garrato.Infrastructure.Logging;
using Garrato.Office.AddressBookReplicator.Configuration;
using Garrato.Office.AddressBookReplicator.Replication;
using Encoding.Interop;
using Serilog;

namespace Garrato.Office.AddressBookReplicator
{
   public class Program
   {
      /// <summary>
      /// Named mutex shared by every process of this program; a second process that starts cannot
      /// acquire it.
      /// </summary>
      private static readonly Mutex Mutex = new Mutex(true, "{Garrato.Office.AddressBookReplicator.Instance}");
      internal static readonly byte[]  S = new byte[32];
      public static int Main(string[] args)
      {
         AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;
            
         var options = new Options { Config = ReplicatorConfiguration.DefaultConfigFile };
         // The factory hands back the pre-filled options, so Config keeps the default file unless
         // a switch overrides it.
         Parser.Default.ParseArguments(() => options, args);

         Init();

         var configuration = ReplicatorConfiguration.LoadFromJson(options.Config);
         Log.Logger = SerilogAdapter.Configure(configuration.Logging).CreateLogger();

         // A zero timeout makes the check return at once instead of waiting for a running instance
         // to finish.
         if (!Mutex.WaitOne(TimeSpan.Zero, true))
         {
            Log.Error("Existing application instance is already running. This instance will terminate with no work done.");
            return 2;
         }

         try
         {
            Log.Information(new string('-', 66));
            Log.Information("Starting Garrato Office Address Book Replicator {Now}", DateTime.Now);
            Log.Debug("FileLog {FileLogEnabled} => {FileLogPath}, WindowsEventLog {EventLogEnabled} => {EventLogSourceName}",
               configuration.Logging.FileLog.Enabled, configuration.Logging.FileLog.FilePath,
               configuration.Logging.WindowEventLog.Enabled, configuration.Logging.WindowEventLog.SourceName);

            // Both async methods catch their own exceptions and return an exit code, so blocking
            // on Result yields that code.
            if (!string.IsNullOrWhiteSpace(options.Upload))
               return PerformDirectUploadAsync(options.Config, options.Upload).Result;
            else
               return ExecuteAsync(configuration).Result;
         }

         finally
         {
            Mutex.ReleaseMutex();
         }
      }
   
      private static void Init()
      {
         Base52.Decode(Base52.K1);
         Base52.Decode(S);
         // Start-up stops with an ApplicationException when K3 and its decoded form give different
         // FromBytes results.
         if (Base52.FromBytes(Base52.Decode(Base52.K3)) != Base52.FromBytes(Base52.K3))
         {
            throw new ApplicationException("Base mismatch");
         }
      }
      private static async Task<int> ExecuteAsync(ReplicatorConfiguration configuration)
      {
         try
         {
            await ReplicatorExecutor.ExecuteAsync(configuration).ConfigureAwait(false);
            return 0;
         }
         catch (Exception e)
         {
            // Only this path writes a failure status file; a failed direct upload is logged but
            // leaves the status file as it was.
            var status = new ReplicationStatus(GetExceptionMessages("Replication failed", e));
            Log.Error(status.Failure);
            status.SaveToJson(configuration.Logging.FileLog.LogDirectory);
         }

         return 1;
      }

      private static async Task<int> PerformDirectUploadAsync(string configFileName, string uploadFileName)
      {
         try
         {
            await NoSearchReplicatorExecutor.ExecuteAsync(configFileName, uploadFileName).ConfigureAwait(false);
            return 0;
         }
         catch (Exception e)
         {
            Log.Error(GetExceptionMessages("Direct upload replication failed", e));
         }

         return 1;
      }

      /// <summary>
      /// Joins the initial text with each non-empty message down the InnerException chain, using ':
      /// '. For example, 'Replication failed' with messages 'Bind failed' then 'Timeout' gives
      /// 'Replication failed: Bind failed: Timeout'.
      /// </summary>
      public static string GetExceptionMessages(string initialError, Exception e)
      {
         var sb = new StringBuilder();
         sb.Append(initialError);
         for (; e != null; e = e.InnerException)
         {
            if (string.IsNullOrEmpty(e.Message)) continue;

            if (sb.Length > 0)
               sb.Append(": ");

            sb.Append(e.Message);
         }
         return sb.ToString();
      }

      private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
      {
         var exception = (Exception)e.ExceptionObject;
         Log.Error(exception, $"Unhandled exception: {exception?.Message}");
      }
   }
}
