using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;
using X.AliFaFa.Data.AliFaFaProduct;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Data.User;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.LoginProcess;
using X.AliFaFa.Funcs.WebBrowser;
using Xunit;

// One logged-in manager (a singleton) and one stand-in site serve all tests: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Funcs.Tests
{
    /// <summary>
    /// The stand-in site (stubs/site) started once for all tests on free ports, with the proxy
    /// settings that send every host to it, and the session set-up that begins behind the licence
    /// check as LoginForm leaves it.
    /// </summary>
    public static class Env
    {
        public static readonly string Root = FindRoot();
        public static int Port, SntpPort;
        private static Process site;

        static Env()
        {
            Port = FreePort(false);
            SntpPort = FreePort(true);
            string pkg = Path.Combine(Path.GetTempPath(), "funcs-pkg-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pkg);
            File.WriteAllText(Path.Combine(pkg, "readme.txt"), "package");
            site = Process.Start(new ProcessStartInfo("python3", string.Format(
                "\"{0}\" --port {1} --sntp-port {2} --data \"{3}\" --package-dir \"{4}\" --package-version 9.9.9.9 --quiet",
                Path.Combine(Root, "stubs/site/site.py"), Port, SntpPort, Path.Combine(Root, "stubs/site/site.json"), pkg))
            { UseShellExecute = false, RedirectStandardOutput = true });
            string line = site.StandardOutput.ReadLine();
            Assert.Contains("ready", line);
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { if (!site.HasExited) site.Kill(); };
            string proxy = "http://127.0.0.1:" + Port;
            Environment.SetEnvironmentVariable("http_proxy", proxy);
            WebRequest.DefaultWebProxy = new WebProxy(proxy);
            SetAppSetting("time server", "127.0.0.1:" + SntpPort);
        }

        /// <summary>
        /// Writes a setting into this test assembly's config file (AliFaFa.exe.config's stand-in) and re-reads it.
        /// </summary>
        public static void SetAppSetting(string key, string value)
        {
            string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            var doc = new XmlDocument();
            doc.Load(file);
            var node = (XmlElement)doc.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']");
            node.SetAttribute("value", value);
            doc.Save(file);
            ConfigurationManager.RefreshSection("appSettings");
        }

        /// <summary>
        /// Starts the managers for an account as LoginForm does once the licence check has passed:
        /// a fresh user folder and a valid licence with the given daily cap and days left.
        /// </summary>
        public static LoginUserInfo Session(string name, string pass = "", int maxPosts = 100, int daysLeft = 30)
        {
            var manager = AliFaFaManager.Manager;
            if (manager.RepostManager != null) manager.RepostManager.StopRepostThread();
            string dir = AliFaFaPath.GetUserProfilePath(name);
            if (Directory.Exists(dir)) Directory.Delete(dir, true);
            var user = new LoginUserInfo
            {
                AliName = name, AliPass = pass, AliFaFaPass = "reg-" + name,
                AliFaFaBuyerMsg = new AliFaFaBuyerMsg
                {
                    AliName = name, AliFaFaPass = "reg-" + name, Token = "token",
                    MaxPosterCount = maxPosts, OverTime = DateTime.Now.AddDays(daysLeft)
                }
            };
            manager.InitManager(user);
            manager.Settings.DisableAutoUpdatePlans = true;
            return user;
        }

        /// <summary>
        /// Signs in to the marketplace as LoginHelpForm does (LoginCnAliBaBaProcess keeps the cookie).
        /// </summary>
        public static LoginAliBaBaEventArgs SiteLogin(string name, string pass)
        {
            LoginAliBaBaEventArgs result = null;
            var process = new LoginCnAliBaBaProcess();
            process.OnLoginAliBaBa += (s, e) => result = e;
            process.BeginLogin(name, pass);
            Wait(() => result != null);
            return result;
        }

        /// <summary>
        /// Products as a list fetch delivers them, with the site's image address.
        /// </summary>
        public static List<AliProductInfo> Products(params int[] ids)
        {
            return new List<int>(ids).ConvertAll(id => new AliProductInfo
            {
                ID = id, Title = "商品 " + id, Url = "http://detail.china.alibaba.com/buyer/offerdetail/" + id + ".html",
                ThumbnailUrl = "http://img.china.alibaba.com/img/" + id + ".gif", Price = "1.00", AliPay = true,
                UpdateTime = new DateTime(2024, 6, 1, 8, 0, 0)
            });
        }

        public static void Wait(Func<bool> done, int seconds = 20)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(20);
            }
        }

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "funcs-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        private static int FreePort(bool udp)
        {
            if (udp)
                using (var u = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0))) return ((IPEndPoint)u.Client.LocalEndPoint).Port;
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static string FindRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "stubs/site/site.py"))) dir = dir.Parent;
            return dir.FullName;
        }
    }
}
