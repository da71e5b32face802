using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using Xunit;
using Xunit.Abstractions;
using X.AliFaFa.Data.AliFaFaProduct;
using X.AliFaFa.Data.User;
using X.AliFaFa.Funcs;

[assembly: CollectionBehavior(DisableTestParallelization = true)]
[assembly: TestCollectionOrderer("X.AliFaFa.UI.Tests.StartFirst", "UI.Tests")]

namespace X.AliFaFa.UI.Tests
{
    /// <summary>
    ///     The stand-in site (stubs/site/site.py), started once for all tests; the process reaches
    ///     it through http_proxy. Its request log (stderr) is kept in Requests.
    /// </summary>
    public static class TestSite
    {
        public static readonly List<string> Requests = new List<string>();
        private static Process _site;

        public static string RepoRoot
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(dir.FullName, "stubs/site/site.py")))
                    dir = dir.Parent;
                return dir.FullName;
            }
        }

        public static string Proxy { get; private set; }

        public static void Start()
        {
            lock (Requests)
            {
                if (_site != null) return;
                int port;
                _site = Launch("", out port);
                _site.ErrorDataReceived += (s, e) => { lock (Requests) if (e.Data != null) Requests.Add(e.Data); };
                _site.BeginErrorReadLine();
                // The test AppDomain is unloaded at the end of the run (ProcessExit does not come there).
                AppDomain.CurrentDomain.DomainUnload += delegate { Stop(); };
                AppDomain.CurrentDomain.ProcessExit += delegate { Stop(); };
                Proxy = "http://127.0.0.1:" + port;
                Environment.SetEnvironmentVariable("http_proxy", Proxy);
                WebRequest.DefaultWebProxy = new WebProxy(Proxy);
            }
        }

        /// <summary>Starts a stand-in site with these further arguments on a free port and waits until it listens.</summary>
        public static Process Launch(string args, out int port)
        {
            port = FreePort();
            var info = new ProcessStartInfo("python3",
                string.Format("stubs/site/site.py --port {0} --sntp-port {1} {2}", port, FreePort(), args))
            {
                WorkingDirectory = RepoRoot, UseShellExecute = false,
                RedirectStandardOutput = true, RedirectStandardError = true
            };
            var site = Process.Start(info);
            site.StandardOutput.ReadLine(); // "stand-in site ready: ..."
            return site;
        }

        private static void Stop()
        {
            try { _site.Kill(); } catch (Exception) { }
        }

        public static int CountRequests(string part)
        {
            lock (Requests) return Requests.FindAll(r => r.Contains(part)).Count;
        }

        private static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }

    /// <summary>
    ///     Behind the licence check: the logged-in user that LoginForm would hand on, and the
    ///     manager initialised with it as LoginForm does, once for all tests.
    /// </summary>
    public static class LoggedIn
    {
        public const string Name = "acmetools";
        public const string Pass = "acme123";
        private static bool _done;

        public static void Ensure()
        {
            TestSite.Start();
            if (_done) return;
            var dir = AliFaFaPath.GetUserProfilePath(Name);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            var user = new LoginUserInfo
            {
                AliName = Name, AliPass = Pass, AliFaFaPass = "0000",
                AliFaFaBuyerMsg = new AliFaFaBuyerMsg
                {
                    AliName = Name, AliFaFaPass = "0000", MaxPosterCount = 50, OverTime = DateTime.Now.AddYears(1)
                }
            };
            AliFaFaManager.Manager.InitManager(user);
            _done = true;
        }
    }

    /// <summary>
    ///     Windows Forms helpers: the tests run the forms on the test thread and pump its messages.
    /// </summary>
    public static class Ui
    {
        public static void UseFormsContext()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public static bool Pump(Func<bool> done, int seconds = 30)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            var found = root.Controls.Find(name, true);
            Assert.NotEmpty(found);
            return (T)found[0];
        }

        /// <summary>Closes the given modal form type after a while, so that a failure cannot hang the test.</summary>
        public static void CloseAfter<T>(int seconds) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = seconds * 1000 };
            timer.Tick += delegate
            {
                timer.Stop();
                foreach (Form f in Application.OpenForms)
                    if (f is T) { f.Close(); break; }
            };
            timer.Start();
        }
    }

    /// <summary>
    ///     Mono, test AppDomain: once System.Web has been used, ConfigurationManager no longer finds
    ///     the log4net section, so the start (which configures log4net) runs first.
    /// </summary>
    public class StartFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections)
        {
            return collections.OrderBy(c => c.DisplayName == "Start" ? 0 : 1);
        }
    }
}
