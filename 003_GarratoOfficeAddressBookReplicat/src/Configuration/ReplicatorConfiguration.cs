/*
 * Gathers the Garrato, LDAP and logging sections into one configuration object that is loaded from
 * a JSON file or, for the LDAP part only, from the registry, saved back as indented JSON, and
 * validated section by section. Every load path ends with SetDefaults having run on the final
 * object, so the event log source name and a default log file path are filled in.
 */
namespace Garrato.Office.AddressBookReplicator.Configuration
{
    using System;
    using System.IO;
    using Garrato.Infrastructure.Logging;
    using Garrato.Net.RestClient.GarratoCloud;
    using Newtonsoft.Json;
    using Serilog;

    public class ReplicatorConfiguration
    {
        public static string DefaultConfigFile
        {
            // Expands %ProgramData% on each read, giving an absolute path under the machine's
            // ProgramData folder.
            get => Environment.ExpandEnvironmentVariables(Path.Combine("%ProgramData%", "Garrato", "Config", "Replicator.json"));
        }

        public static string DefaultLogPath
        {
            // Returned without expansion, so the default FilePath built from it keeps the
            // %ProgramData% text as written.
            get => Path.Combine("%ProgramData%", "Garrato", "Logs", "Replicator");
        }

        public GarratoConfiguration Garrato { get; set; } = new GarratoConfiguration();

        public LdapConfiguration Ldap { get; set; } = new LdapConfiguration();

        public LogConfiguration Logging { get; set; } = new LogConfiguration();

        /// <summary>
        /// Json.NET calls this constructor before filling properties, so defaults set here can be
        /// overwritten by the file and are applied again after loading.
        /// </summary>
        public ReplicatorConfiguration()
        {
            SetDefaults(this);
        }

        public static ReplicatorConfiguration LoadFromJson(string configFileName)
        {
            Log.Information("Loading configuration from {ConfigFileName}", configFileName);

            ReplicatorConfiguration configuration;
            if (File.Exists(configFileName))
            {
                // Deserializing can give null sections, for example when the JSON has explicit
                // nulls, so each section is replaced with a fresh instance below before
                // SetDefaults touches Logging. An empty file or a null literal gives the defaults.
                configuration = JsonConvert.DeserializeObject<ReplicatorConfiguration>(
                    File.ReadAllText(configFileName)) ?? new ReplicatorConfiguration();
            }
            else
            {
                Log.Information("Configuration file not found, using default configuration");
                configuration = new ReplicatorConfiguration();
            }

            if (configuration.Garrato == null)
            {
                configuration.Garrato = new GarratoConfiguration();
            }

            if (configuration.Ldap == null)
            {
                configuration.Ldap = new LdapConfiguration();
            }

            if (configuration.Logging == null)
            {
                configuration.Logging = new LogConfiguration();
            }

            SetDefaults(configuration);

            return configuration;
        }

        public static ReplicatorConfiguration LoadFromRegistry()
        {
            var configuration = new ReplicatorConfiguration();

            // Only the LDAP section comes from the registry; Garrato and Logging keep their
            // constructor defaults.
            configuration.Ldap.LoadFromRegistry();

            return configuration;
        }

        public static void SaveToJson(ReplicatorConfiguration configuration, string configFileName = null)
        {
            if (configFileName == null)
            {
                configFileName = DefaultConfigFile;
            }

            Log.Debug("Saving configuration to {ConfigFileName}", configFileName);

            // The parent folder is created when absent, so a missing folder does not make the
            // write fail.
            var configDirectory = Path.GetDirectoryName(configFileName);
            if (configDirectory != null && !Directory.Exists(configDirectory))
            {
                Directory.CreateDirectory(configDirectory);
            }

            File.WriteAllText(configFileName, JsonConvert.SerializeObject(configuration, Formatting.Indented));
        }

        public void Validate()
        {
            // Garrato is checked before LDAP, and an exception from either stops validation there.
            Garrato.Validate();
            Ldap.Validate();
        }

        private static void SetDefaults(ReplicatorConfiguration configuration)
        {
            // The source name is overwritten on every call, so a value from the JSON file never
            // survives loading.
            configuration.Logging.WindowEventLog.SourceName = "Garrato Address Book Replicator";

            // FilePath is set only when empty, so a path from the file is kept; the default name
            // carries year, month and day format tokens inside the braces.
            if (string.IsNullOrEmpty(configuration.Logging.FileLog.FilePath))
            {
                configuration.Logging.FileLog.FilePath =
                    Path.Combine(DefaultLogPath, "replicator-{date:format=yyyy}{date:format=MM}{date:format=dd}.log");
            }
        }
    }
}
