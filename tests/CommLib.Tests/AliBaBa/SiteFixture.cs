using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace CommLib.Tests.AliBaBa
{
    /// <summary>
    /// Starts the stand-in site (stubs/site/site.py with its site.json) on free ports and points
    /// http_proxy at it, as the README says the programs are run.
    /// </summary>
    public sealed class SiteFixture : IDisposable
    {
        private readonly Process _site;

        public SiteFixture()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until the site script is found. At the
            // filesystem root, GetDirectoryName returns null, and Path.Combine then throws.
            while (!File.Exists(Path.Combine(root, "stubs", "site", "site.py")))
            {
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            }
            Port = FreePort(SocketType.Stream, ProtocolType.Tcp);
            SntpPort = FreePort(SocketType.Dgram, ProtocolType.Udp);
            _site = Process.Start(new ProcessStartInfo("python3",
                string.Format("stubs/site/site.py --port {0} --sntp-port {1} --quiet", Port, SntpPort))
            {
                WorkingDirectory = root,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            // Blocks until the child writes its first line. End of output gives null, and both
            // null and a line without "ready" throw.
            string ready = _site.StandardOutput.ReadLine();
            if (ready == null || !ready.Contains("ready"))
            {
                throw new InvalidOperationException("the stand-in site did not start: " + ready);
            }
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
        }

        public int Port { get; private set; }

        public int SntpPort { get; private set; }

        /// <summary>
        /// Binding to port 0 makes the system pick a free port. The socket is closed on return,
        /// leaving that number for the site to bind.
        /// </summary>
        private static int FreePort(SocketType type, ProtocolType protocol)
        {
            using (var socket = new Socket(AddressFamily.InterNetwork, type, protocol))
            {
                socket.Bind(new IPEndPoint(IPAddress.Loopback, 0));
                return ((IPEndPoint)socket.LocalEndPoint).Port;
            }
        }

        public void Dispose()
        {
            // The variable is process-wide, so it is cleared before the site is stopped.
            Environment.SetEnvironmentVariable("http_proxy", null);
            _site.Kill();
            _site.WaitForExit();
            _site.Dispose();
        }
    }
}
