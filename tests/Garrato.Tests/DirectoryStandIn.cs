/*
 * Starts and stops a throwaway LDAP server through two shell scripts, and feeds it LDIF through
 * ldapmodify, for tests that need a real directory. Start picks a free port and runs
 * start-directory.sh with that port and a temp folder, then hands both to the instance for Change
 * and Dispose to use later. Every external program goes through Run, which turns a nonzero exit
 * code into an exception that carries the program's error output.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace Garrato.Tests
{
    /// <summary>
    /// Runs the directory stand-in (stubs/Directory/start-directory.sh: slapd loaded with sample.ldif) on a
    /// free 127.0.0.1 port in a temp folder of its own; Server is its "127.0.0.1:PORT". Dispose stops it.
    /// </summary>
    public sealed class DirectoryStandIn : IDisposable
    {
        /// <summary>
        /// The account the replicator binds as. Change uses a separate administrator account
        /// instead.
        /// </summary>
        public const string BindDn = "cn=replicator,dc=example,dc=com";
        public const string BindPassword = "replicate";
        public static readonly string[] SearchBases = { "ou=Sales,dc=example,dc=com", "ou=Engineering,dc=example,dc=com" };

        /// <summary>
        /// CallerFilePath supplies this source file's path at compile time, so the scripts are
        /// found two folders above the test project rather than in the build output.
        /// </summary>
        private static readonly string Scripts = Path.Combine(SourceFolder(), "..", "..", "stubs", "Directory");
        private readonly string _folder;

        public string Server { get; }

        private DirectoryStandIn(string folder, string server)
        {
            _folder = folder;
            Server = server;
        }

        public static DirectoryStandIn Start()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var server = $"127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}";
            probe.Stop();

            // Only the path is chosen here; this code does not create the folder. Dispose deletes
            // it after stop-directory.sh has run.
            var folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Run("sh", $"\"{Path.Combine(Scripts, "start-directory.sh")}\" {server.Split(':')[1]} \"{folder}\"");
            return new DirectoryStandIn(folder, server);
        }

        /// <summary>
        /// Applies LDIF change records (changetype: add, modify or delete) as the directory's administrator.
        /// </summary>
        public void Change(string ldif)
        {
            Run("ldapmodify", $"-x -H ldap://{Server}/ -D cn=admin,dc=example,dc=com -w admin", ldif);
        }

        public void Dispose()
        {
            Run("sh", $"\"{Path.Combine(Scripts, "stop-directory.sh")}\" \"{_folder}\"");
            Directory.Delete(_folder, true);
        }

        private static void Run(string program, string arguments, string input = "")
        {
            var info = new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(info))
            {
                // Closing stdin after writing tells ldapmodify that its input has ended. The
                // scripts get an empty input.
                process.StandardInput.Write(input);
                process.StandardInput.Close();
                // Error output is read to the end before waiting, so a full stderr pipe cannot
                // stall the child while this thread waits for it to exit.
                var error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException($"{program} {arguments} failed: {error}");
                }
            }
        }

        private static string SourceFolder([CallerFilePath] string path = "")
        {
            return Path.GetDirectoryName(path);
        }
    }
}
