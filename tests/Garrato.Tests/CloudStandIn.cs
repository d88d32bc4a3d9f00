using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace Garrato.Tests
{
    /// <summary>
    /// Runs the Garrato Cloud stand-in (GarratoCloud.exe, built into the same folder as the tests) under
    /// Mono on a free 127.0.0.1 port with one account; Url is its service URL. Dispose stops it.
    /// </summary>
    public sealed class CloudStandIn : IDisposable
    {
        private readonly Process _process;

        public string Url { get; }

        private CloudStandIn(Process process, string url)
        {
            _process = process;
            Url = url;
        }

        public static CloudStandIn Start(string userName, string password)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/";
            probe.Stop();

            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GarratoCloud.exe");
            var process = new Process
            {
                StartInfo = new ProcessStartInfo("mono", $"\"{exe}\" --prefix {url} --user \"{userName}\" --password \"{password}\"")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true
                }
            };
            // The stand-in prints "Listening on ..." once it accepts requests; reading on also keeps
            // its output pipe from filling up.
            var listening = new ManualResetEventSlim();
            process.OutputDataReceived += (sender, e) =>
            {
                if (e.Data != null && e.Data.StartsWith("Listening"))
                {
                    listening.Set();
                }
            };
            process.Start();
            process.BeginOutputReadLine();

            var cloud = new CloudStandIn(process, url);
            if (!listening.Wait(TimeSpan.FromSeconds(30)))
            {
                cloud.Dispose();
                throw new TimeoutException($"Cloud stand-in did not start on {url}");
            }
            return cloud;
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                _process.Kill();
            }
            _process.WaitForExit();
            _process.Dispose();
        }
    }
}
