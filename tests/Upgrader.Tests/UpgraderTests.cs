using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.CSharp;
using Xunit;

namespace Upgrader.Tests
{
    /// <summary>
    /// The upgrader's jobs on temporary install folders made from this test's output (AliFaFaUpgrader.exe,
    /// UpAliFaFaProcess.exe and their libraries) and a stand-in AliFaFa.exe of a given version that writes
    /// that version to started.txt when it runs, so that the copier's restart can be seen.
    /// </summary>
    public class UpgraderTests : IDisposable
    {
        private static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Walks up from the output folder to the first folder holding stubs/site, so the site
        /// script and its site.json can be found.
        /// </summary>
        private static readonly string Repo = FindRepo(Bin);
        /// <summary>
        /// xunit makes a new instance per test, so each test gets its own empty root; the "N"
        /// format gives 32 hex digits with no dashes.
        /// </summary>
        private readonly string root = Path.Combine(Path.GetTempPath(), "upgrader-" + Guid.NewGuid().ToString("N"));
        private Process site;

        public void Dispose()
        {
            // Kill on a process that has already exited would throw, hence the HasExited check.
            if (site != null && !site.HasExited) site.Kill();
            // Only IOException, such as a file still in use, is swallowed; other failures to
            // delete still fail the test.
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        [Fact]
        public void UpdatesFromTheSiteMakingARestorePointAndRestartsAliFaFa()
        {
            var install = Install("install", "1.0.0.0");
            var package = Install("package", "9.9.9.9");
            File.WriteAllText(Path.Combine(package, "NEW.txt"), "new");
            var proxy = StartSite(package, "9.9.9.9");

            var seen = Driver(install).Update(proxy);

            // The expected memo is the first "memo" value in the stub's site.json, so the test
            // follows whatever memo the site serves.
            var memo = Regex.Match(File.ReadAllText(Path.Combine(Repo, "stubs", "site", "site.json")), "\"memo\": \"(.*?)\"").Groups[1].Value;
            Assert.Equal(new[] { "当前运行阿里发发版本： 1.0.0.0", "目前阿里发发最新版本： 9.9.9.9", memo, "发现更新版本，您可以点击更新按钮进行更新" }, seen);
            Assert.Equal("9.9.9.9", WaitStarted(install));
            Assert.True(File.Exists(Path.Combine(install, "NEW.txt")));
            Assert.True(File.Exists(Path.Combine(install, "AliFaFaUpFiles", "UpAliFaFaProcess.exe")));
            // Single also asserts that exactly one restore point was made before updating.
            var backup = Directory.GetFiles(Path.Combine(install, "AliFaFaBackUp")).Single();
            Assert.Contains("还原点阿里发发版本：1.0.0.0\r\n准备升级阿里发发至版本9.9.9.9", Comment(backup));
        }

        [Fact]
        public void LeavingWhileARestorePointIsMadeWaitsForItAndStopsTheUpdate()
        {
            var install = Install("install", "1.0.0.0");
            // 32 << 20 is 32 MiB; random bytes with seed 1 are repeatable and barely compress, so
            // zipping them takes long enough to close the window mid-way.
            var big = new byte[32 << 20];
            new Random(1).NextBytes(big);
            File.WriteAllBytes(Path.Combine(install, "big.bin"), big); // so that a restore point takes a while
            var backups = Path.Combine(install, "AliFaFaBackUp");

            Driver(install).CreateRestorePoint("升级前的备份", true);
            // The comment is read after the driver returned, which only happens once the form is
            // disposed, so leaving waited for the zip to finish.
            Assert.Contains("升级前的备份", Comment(Directory.GetFiles(backups).Single())); // whole once the window is gone

            Driver(install).Update(StartSite(Install("package", "9.9.9.9"), "9.9.9.9"), true);
            // Backup names are zero-padded timestamps, so the string maximum is the newest one,
            // made by the update.
            Assert.Contains("准备升级阿里发发至版本9.9.9.9", Comment(Directory.GetFiles(backups).Max()));
            // No staged files and no started.txt show the update stopped after the restore point
            // instead of running the copier.
            Assert.False(Directory.Exists(Path.Combine(install, "AliFaFaUpFiles")));
            Assert.False(File.Exists(Path.Combine(install, "started.txt")));
        }

        [Fact]
        public void CreatesARestorePointAndRestoresIt()
        {
            var install = Install("install", "1.0.0.0");

            Assert.Equal("创建还原点成功，请点击下一步完成操作", Driver(install).CreateRestorePoint("升级前的备份").Single());
            var backup = Directory.GetFiles(Path.Combine(install, "AliFaFaBackUp")).Single();
            var name = Path.GetFileNameWithoutExtension(backup);
            // The name is the creation time, e.g. 2024年01月02日 18时00分00秒.
            Assert.Matches(@"^\d{4}年\d\d月\d\d日 \d\d时\d\d分\d\d秒$", name);
            Assert.Contains("还原点阿里发发版本：1.0.0.0\r\n备注：\r\n升级前的备份", Comment(backup));

            Fake(install, "9.9.9.9"); // a later change that the restore undoes
            var seen = Driver(install).Restore();

            Assert.Equal(name, seen[0]);
            Assert.Contains("升级前的备份", seen[1]);
            Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), seen[2]);
            // Restore appends the warning box text as a fourth entry only when the form stays open
            // with an error.
            Assert.True(seen.Length == 3, string.Join(" | ", seen)); // no error shown
            Assert.Equal("1.0.0.0", WaitStarted(install));
        }

        [Fact]
        public void RestorePagePreSelectsTheNewerRestorePointOfADay()
        {
            var install = Install("install", "1.0.0.0");
            Directory.CreateDirectory(Path.Combine(install, "AliFaFaBackUp"));
            // Two backups on one day, their comments holding the hour, so the memo shown reveals
            // which one the page selected.
            foreach (var hour in new[] { "09", "18" }) // an ext4 directory here lists 18 before 09
                using (var zip = ZipFile.Create(Path.Combine(install, "AliFaFaBackUp", "2024年01月02日 " + hour + "时00分00秒.zip")))
                {
                    zip.BeginUpdate();
                    zip.SetComment(hour);
                    zip.CommitUpdate();
                }

            Assert.Equal("18", Driver(install).Restore()[1]);
        }

        [Fact]
        public void CopierCopiesItsFolderOverTheTargetAndStartsAliFaFa()
        {
            var staged = Install("staged", "9.9.9.9");
            Directory.CreateDirectory(Path.Combine(staged, "Datas", "sub"));
            File.WriteAllText(Path.Combine(staged, "Datas", "sub", "new.txt"), "new");
            File.WriteAllText(Path.Combine(staged, "ComUtilities.dll"), "staged");
            var target = Path.Combine(root, "target");
            Fake(target, "1.0.0.0");
            File.WriteAllText(Path.Combine(target, "ComUtilities.dll"), "kept");

            // Without a target argument the copier must not copy anything and stays open on its
            // error box, so it is killed after three seconds.
            var noArgument = Copier(staged, null); // shows its error and waits for OK
            Thread.Sleep(3000);
            Assert.False(noArgument.HasExited);
            noArgument.Kill();
            Assert.False(Directory.Exists(Path.Combine(target, "Datas")));

            Assert.True(Copier(staged, target).WaitForExit(60000));
            Assert.Equal("9.9.9.9", WaitStarted(target));
            Assert.Equal("new", File.ReadAllText(Path.Combine(target, "Datas", "sub", "new.txt")));
            // ComUtilities.dll keeps its target contents while other files and subfolders are
            // copied over.
            Assert.Equal("kept", File.ReadAllText(Path.Combine(target, "ComUtilities.dll")));
            Assert.True(File.Exists(Path.Combine(target, "UpAliFaFaProcess.exe")));
        }

        [Fact]
        public void SameVersionNeedsNoUpdateAndAShortDownloadIsRefused()
        {
            var install = Install("install", "1.0.0.0");

            var seen = Driver(install).Update(ShortServer("1.0.0.0"));

            Assert.Equal("目前阿里发发最新版本： 1.0.0.0", seen[1]);
            Assert.Equal("您目前使用的是最新版本，无需更新", seen[3]);
            // The version file is whole, but the package body is shorter than announced, so the
            // form shows a size error as seen[4].
            Assert.Contains("下载文件大小不正确", seen[4]);
            // The size check fails before any restore point is made.
            Assert.False(Directory.Exists(Path.Combine(install, "AliFaFaBackUp")));
        }

        /// <summary>
        /// A folder holding this test's output and the stand-in AliFaFa.exe of the given version.
        /// </summary>
        private string Install(string name, string version)
        {
            var dir = Path.Combine(root, name);
            Directory.CreateDirectory(dir);
            // Only top-level files are copied; the output folder's subfolders are not.
            foreach (var file in Directory.GetFiles(Bin)) File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            Fake(dir, version);
            return dir;
        }

        private static void Fake(string dir, string version)
        {
            Directory.CreateDirectory(dir);
            var source = "[assembly: System.Reflection.AssemblyInformationalVersion(\"" + version + "\")]\n" +
                         "class P { static void Main() { System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"started.txt\", \"" + version + "\"); } }";
            var options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(dir, "AliFaFa.exe") };
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(options, source);
            Assert.False(result.Errors.HasErrors, string.Join("\n", result.Errors.Cast<CompilerError>()));
        }

        private UpgraderDriver Driver(string install)
        {
            var setup = new AppDomainSetup { ApplicationBase = install };
            // ApplicationBase makes the new domain's BaseDirectory the install folder; the driver
            // is a MarshalByRefObject, so the unwrapped object is a proxy and its calls run in
            // that domain.
            var domain = AppDomain.CreateDomain(install, null, setup);
            return (UpgraderDriver)domain.CreateInstanceAndUnwrap(typeof(UpgraderDriver).Assembly.FullName, typeof(UpgraderDriver).FullName);
        }

        private static string WaitStarted(string dir)
        {
            var file = Path.Combine(dir, "started.txt");
            // Polls up to 600 × 100 ms, about 60 s; the extra 200 ms gives the writer time to
            // finish. If the file never appears, ReadAllText throws.
            for (var i = 0; i < 600 && !File.Exists(file); i++) Thread.Sleep(100);
            Thread.Sleep(200);
            return File.ReadAllText(file);
        }

        private static string Comment(string zip)
        {
            using (var file = new ZipFile(zip)) return file.ZipFileComment;
        }

        private static Process Copier(string dir, string target)
        {
            // Copier path first, then the optional target, each quoted for paths with spaces.
            var args = "\"" + Path.Combine(dir, "UpAliFaFaProcess.exe") + "\"" + (target == null ? "" : " \"" + target + "\"");
            return Process.Start(new ProcessStartInfo("mono", args) { UseShellExecute = false, WorkingDirectory = dir });
        }

        private string StartSite(string package, string version)
        {
            var port = FreePort();
            var args = string.Format("\"{0}\" --port {1} --sntp-port {2} --package-dir \"{3}\" --package-version {4} --quiet",
                Path.Combine(Repo, "stubs", "site", "site.py"), port, FreePort(), package, version);
            site = Process.Start(new ProcessStartInfo("python3", args) { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the site prints its ready line, so it is listening before the proxy is
            // used.
            site.StandardOutput.ReadLine(); // "stand-in site ready ..."
            return "http://127.0.0.1:" + port;
        }

        /// <summary>
        /// Answers every request as a proxy: the version file with the given version, anything else with a
        /// body shorter than its Content-Length.
        /// </summary>
        private static string ShortServer(string version)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    using (var client = listener.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        var request = new StringBuilder();
                        while (!request.ToString().EndsWith("\r\n\r\n")) request.Append((char)stream.ReadByte());
                        var info = request.ToString().Contains("AliFaFaVerInfo.xml");
                        var body = info ? Encoding.UTF8.GetBytes("<AliFaFaInfo><Version>" + version + "</Version><Memo>m</Memo><FileName>p.zip</FileName></AliFaFaInfo>") : new byte[1000];
                        // The version file gets its true length; every other answer announces
                        // 100000 bytes but sends 1000 zero bytes, then closes.
                        var head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + (info ? body.Length : 100000) + "\r\nConnection: close\r\n\r\n");
                        stream.Write(head, 0, head.Length);
                        stream.Write(body, 0, body.Length);
                    }
                }
            }) { IsBackground = true }.Start();
            return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        private static int FreePort()
        {
            // Port 0 lets the system pick a free port; the listener is stopped so the caller can
            // bind it next.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static string FindRepo(string dir)
        {
            while (!Directory.Exists(Path.Combine(dir, "stubs", "site"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }
    }
}
