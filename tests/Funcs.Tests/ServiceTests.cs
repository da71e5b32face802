/*
 * Exercises the program's background services end to end: each test opens a session with
 * Env.Session or works on temp folders, drives one service through AliFaFaManager.Manager or a
 * static helper, then checks what landed on disk, in the user database, in raised events or in the
 * log. Several tests share the single manager instance M, so its session, settings and products
 * carry from one test to the next. Some tests also change process-wide state
 * (AliFaFaPath.BasePath, log4net configuration, a static event, files in the base directory) and
 * put it back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using log4net.Appender;
using X.AliFaFa.Data;
using X.AliFaFa.Data.AliFaFaProduct;
using X.AliFaFa.Data.AliProductDataSetTableAdapters;
using X.AliFaFa.Data.Messenger;
using X.AliFaFa.Data.Plans;
using X.AliFaFa.Data.User;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.Account;
using X.AliFaFa.Funcs.AliProducts.PlansUpdater;
using X.AliFaFa.Funcs.BackUp;
using X.AliFaFa.Funcs.Export;
using X.AliFaFa.Funcs.Messenger;
using X.AliFaFa.Funcs.Miscellaneous;
using X.AliFaFa.Funcs.Ranking;
using X.AliFaFa.Funcs.RegPath;
using X.AliFaFa.Funcs.Settings;
using X.AliFaFa.Funcs.Updater;
using X.AliFaFa.Funcs.X.AliFaFa.ProductDeploy;
using X.AliFaFa.Funcs.Zip;
using Xunit;

namespace Funcs.Tests
{
    /// <summary>
    /// The program's other jobs: notices, settings, local accounts, licence refresh, version check,
    /// plans host, settings export/import, backups, rankings and time synchronisation.
    /// </summary>
    public class ServiceTests
    {
        /// <summary>
        /// Shorthand for the process-wide AliFaFaManager.Manager, so every test that uses M acts on
        /// the same instance and on whichever user it currently has logged in.
        /// </summary>
        private static AliFaFaManager M { get { return AliFaFaManager.Manager; } }

        [Fact]
        public void NoticesAreFetchedStoredAndListed()
        {
            Env.Session("notices");
            var got = new List<Notice>();
            // The handler may be called from a worker thread, so adding to got is locked; the test
            // then waits until both notices have arrived.
            M.NotificationManager.OnNotificationUpdate += (s, n) => { lock (got) got.Add(n); };
            M.NotificationManager.UpdateNotificationImmediately();
            Env.Wait(() => got.Count == 2);
            // One fetched notice is stored as an RTF file under MessagesPath; Contains("rtf") only
            // checks that the file holds RTF markup, not its wording.
            Assert.Contains("rtf", File.ReadAllText(Path.Combine(AliFaFaPath.MessagesPath, "n20240601.rtf")));

            // A second fetch of the same notices must not raise the event again: half a second
            // later the count is still 2, so notices already stored are skipped.
            M.NotificationManager.UpdateNotificationImmediately();
            System.Threading.Thread.Sleep(500);
            Assert.Equal(2, got.Count);
            // A fresh NotificationManager reads the notices back through Init, which proves they
            // were persisted and not just kept by the manager that fetched them.
            var stored = new NotificationManager();
            stored.Init();
            // Single requires exactly one notice flagged Top, and its colour comes back as a named
            // Color whose Name is Red.
            Notice top = stored.GetNotices().Single(n => n.Top);
            Assert.Equal("阿里发发新版本发布", top.Title);
            Assert.Equal("Red", top.Color.Name);
            Assert.Equal(2, stored.GetNotices().Count);
        }

        [Fact]
        public void SettingsAreSavedAndLoaded()
        {
            Env.Session("settings");
            // A negative timeout is saved on purpose: minus 7 minutes loads back as 7 minutes, so
            // the round trip drops the sign.
            M.Settings.ReporstTimeOut = TimeSpan.FromMinutes(-7);
            M.Settings.AutoStart = true;
            M.Settings.SaveSettings();
            // LoadUserSettings takes the account name, here the session's, and HasSetting must be
            // true for settings read from a saved file.
            SettingsManager loaded = SettingsManager.LoadUserSettings("settings");
            Assert.Equal(TimeSpan.FromMinutes(7), loaded.ReporstTimeOut);
            Assert.True(loaded.AutoStart);
            Assert.True(loaded.HasSetting);
            // Unparsable text in the settings file must make LoadSettings fall back to defaults
            // instead of throwing; the default timeout is 5 minutes.
            File.WriteAllText(AliFaFaPath.SettingsPath, "<broken");
            Assert.Equal(TimeSpan.FromMinutes(5), SettingsManager.LoadSettings().ReporstTimeOut);
        }

        [Fact]
        public void LocalAccountsAreSavedListedAndCleaned()
        {
            // The user returned by the session is saved like any other account, next to a second
            // account built here with MaxPosterCount 5.
            var user = Env.Session("accounts");
            var other = new LoginUserInfo { AliName = "accounts2", AliPass = "p", AliFaFaBuyerMsg = new AliFaFaBuyerMsg { MaxPosterCount = 5 } };
            LocalAccountManager.SaveAccount(user);
            LocalAccountManager.SaveAccount(other);
            Assert.Equal(user.AliFaFaBuyerMsg, LocalAccountManager.GetAccount("accounts").AliFaFaBuyerMsg);
            Assert.Contains(LocalAccountManager.GetAccounts(), a => a.AliName == "accounts2" && a.AliFaFaBuyerMsg.MaxPosterCount == 5);
            // Cleaning an account removes it from both lookups: GetAccount returns null and
            // GetAccounts no longer lists it.
            LocalAccountManager.CleanAccount("accounts2");
            Assert.Null(LocalAccountManager.GetAccount("accounts2"));
            Assert.DoesNotContain(LocalAccountManager.GetAccounts(), a => a.AliName == "accounts2");

            // CreateDirectory makes sure the profile folder exists whether or not CleanAccount
            // removed it, and returns its full path so the account file can be written with text
            // that is no valid stored account.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(AliFaFaPath.GetUserProfilePath("accounts2")).FullName, AliFaFaPath.accountName), "damaged");
            // A damaged account file reads as no account, so GetAccount returns null instead of
            // throwing.
            Assert.Null(LocalAccountManager.GetAccount("accounts2"));
            Assert.Contains(LocalAccountManager.GetAccounts(), a => a.AliName == "accounts"); // the damaged one is passed over
        }

        [Fact]
        public void RefusedLicenceRefreshChangesNothingAndIsLogged()
        {
            var user = Env.Session("hztools", "hz2024");
            // The message object is kept by reference so that Assert.Same can later prove the
            // failed refresh did not replace it.
            AliFaFaBuyerMsg before = user.AliFaFaBuyerMsg;
            Assert.True(string.IsNullOrEmpty(new MYTProductDeploy().Login("hztools", "reg")));
            // BasicConfigurator attaches the MemoryAppender to the root logger so the failure can
            // be read back as events; ResetConfiguration at the end detaches it.
            var log = new MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(log);
            bool raised = false;
            M.OnAliFaFaBuyerMsgUpdate += (s, msg) => raised = true;
            // The private last-refresh time is set to DateTime.MinValue by reflection before
            // AutoUpdateAliFaFaBuyerInfo runs; the field name must match exactly, or GetField
            // returns null and SetValue throws a NullReferenceException.
            typeof(AliFaFaManager).GetField("UpdateAliFaFaByerInfoDate", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(M, DateTime.MinValue);
            M.AutoUpdateAliFaFaBuyerInfo();
            // A refused refresh keeps the same AliFaFaBuyerMsg instance, raises no
            // OnAliFaFaBuyerMsgUpdate, and logs the failure with the host's refusal as the
            // exception message.
            Assert.Same(before, M.LoginedUser.AliFaFaBuyerMsg);
            Assert.False(raised);
            Assert.Contains(log.GetEvents(), e => e.RenderedMessage == "更新授权信息时失败"
                && e.ExceptionObject.Message == "诚信通帐号或阿里发发注册号错误");
            log4net.LogManager.ResetConfiguration();
        }

        [Fact]
        public void VersionIsCheckedAgainstTheUpdateHost()
        {
            ShareAliFaFaVer share = AliFaFaVersionChecker.GetShareAliFaFaVerInfo();
            Assert.Equal(new Version(9, 9, 9, 9), share.Ver);
            Assert.EndsWith("AliFaFa_9.9.9.9.zip", share.Url);
            // The test assembly is copied to AliFaFa.exe in the base directory, the file the
            // checker looks for, and the finally block deletes it again so later tests don't find
            // it.
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AliFaFa.exe");
            File.Copy(typeof(ServiceTests).Assembly.Location, exe, true);
            try
            {
                ShareAliFaFaVer offered = null;
                var checker = new AliFaFaVersionChecker();
                checker.OnHasNewAliFaFaVersion += (s, v) => offered = v;
                checker.CheckAliFaFaNewVersion();
                // offered is read right after the call without waiting, so OnHasNewAliFaFaVersion
                // has to be raised before CheckAliFaFaNewVersion returns.
                Assert.Equal(share.Ver, offered.Ver);
            }
            finally
            {
                File.Delete(exe);
            }
        }

        [Fact]
        public void PlansUploadedToThePlansHostComeBackByAutomaticUpdate()
        {
            // A random six-character suffix keeps the account name unique, so plans uploaded to
            // the shared plans host by earlier runs can't be read back by this one.
            string name = "planhost" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Env.Session(name);
            var pm = M.ProductManager;
            // Product 1 gets a plan at 10:00, which is uploaded; clearing the local plans
            // afterwards means any plan found later must have come from the host.
            pm.UpdateAliProducts(Env.Products(1, 2));
            pm.SetProductsPlans(new List<Plan> { new Plan { ID = 1, TimePoint = new TimeSpan(10, 0, 0) } });
            pm.ExportProductsPlansToFtp();
            pm.CleanAllProductsPlans();
            var results = new List<ProductPlanNetUpdatedEventArgs>();
            EventHandler<ProductPlanNetUpdatedEventArgs> handler = (s, e) => results.Add(e);
            // OnProductPlanUpdated is static, so the handler is removed in finally, or it would
            // keep collecting results during later tests.
            ProductPlanNetManager.OnProductPlanUpdated += handler;
            try
            {
                // UpdatePlans downloads the account's plans, applies them to the product manager
                // and stamps LastAutoUpdatePlansTime.
                new ProductPlanNetManager(name).UpdatePlans();
                Assert.True(results[0].Success);
                Assert.Equal(new TimeSpan(10, 0, 0), pm.GetAliProductInfo(1).Plan.TimePoint);
                Assert.NotEqual(DateTime.MinValue, M.Settings.LastAutoUpdatePlansTime);

                // Clearing the plans again sets up the check that a second UpdatePlans does not
                // reapply the same upload.
                pm.CleanAllProductsPlans();
                new ProductPlanNetManager(name).UpdatePlans(); // nothing newer: plans stay as they are
                Assert.Null(pm.GetAliProductInfo(1).Plan);
                // An account with no uploaded plans reports failure through the event; results[1]
                // is that failure only if the update before it raised no event.
                new ProductPlanNetManager("nobody-" + name).UpdatePlans();
                Assert.False(results[1].Success);
            }
            finally
            {
                ProductPlanNetManager.OnProductPlanUpdated -= handler;
            }
        }

        [Fact]
        public void ExportedSettingsAreImportedIntoAnotherAccount()
        {
            Env.Session("exporter");
            var pm = M.ProductManager;
            pm.UpdateAliProducts(Env.Products(1, 2));
            // Both products get the keyword and product 2 a plan at 8:00, so the import can be
            // checked for products, plans and keywords.
            pm.SetProductKeyWord("扳手", pm.GetAllAliProductInfo());
            pm.SetProductsPlans(new List<Plan> { new Plan { ID = 2, TimePoint = new TimeSpan(8, 0, 0) } });
            string baseDir = AppDomain.CurrentDomain.BaseDirectory;
            // ExportSettingFile takes the Updater folder of the program into the export, which is
            // checked below by Updater.txt in the exported folder.
            Directory.CreateDirectory(Path.Combine(baseDir, "Updater"));
            File.WriteAllText(Path.Combine(baseDir, "Updater", "Updater.txt"), "updater");
            string outDir = Env.TempDir();
            // AliName names the account the export is meant for and DbName the database file
            // inside it; the Up flags choose products, plans and keywords.
            var info = new ImportInfo { AliName = "importer", DbName = "export-test.mdb", UpProduct = true, UpReporst = true, UpKeyWord = true, Version = 1 };
            ExportSetting.ExportSettingFile(info, Path.Combine(outDir, "setting.zip"));
            ExportSetting.ExportSettingFile(info, Path.Combine(outDir, "setting.zip")); // again to the same file
            // The export also leaves an unpacked folder beside the zip, named after it without the
            // extension (setting.zip gives setting), and exporting twice to the same file must not
            // fail.
            Assert.True(File.Exists(Path.Combine(outDir, "setting", "Updater.txt")));

            // the exported folder is run as the importer's program folder; the account's install is another folder
            string install = Env.TempDir();
            // The importer's install gets a copy of the original database as UserData.mdb, and the
            // exported database is copied into the base directory, overwriting any earlier copy.
            File.Copy(AliFaFaPath.OrgDataBaseFilePath, Path.Combine(install, "UserData.mdb"));
            File.Copy(Path.Combine(outDir, "setting", info.DbName), Path.Combine(baseDir, info.DbName), true);
            try
            {
                // With BasePath pointed at the install, SaveRunPathToReg records that folder for
                // the importer, and LoadFromFile then reports it as UpPath.
                AliFaFaPath.BasePath = install;
                PathManager.SaveRunPathToReg("importer");
                ImportInfo loaded = ImportInfo.LoadFromFile(Path.Combine(outDir, "setting", "Updata.xml"));
                Assert.Equal(install, loaded.UpPath);
                // The import backs up the target install first, so exactly one backup file appears
                // there.
                ImportSetting.Update(loaded);
                Assert.Single(BackUpProcess.GetBackUpFiles(install));
                // The importer's database is opened directly over OLE DB to check that both
                // products, product 2's plan and the keyword on every product info row were
                // copied.
                string conn = AliFaFaPath.GetConnectString(AliFaFaPath.GetUserDataBaseFilePath("importer"));
                Assert.Equal(2, new AliProductsTableAdapter { Connection = new System.Data.OleDb.OleDbConnection(conn) }.GetData().Rows.Count);
                var plans = new ReporstPlanTableAdapter { Connection = new System.Data.OleDb.OleDbConnection(conn) }.GetAllPlans();
                Assert.Equal(2, plans[0].ID);
                var infos = new AliProductInfosTableAdapter { Connection = new System.Data.OleDb.OleDbConnection(conn) }.GetProductInfos();
                Assert.All(infos, r => Assert.Equal("扳手", r.KeyWord));

                loaded.AliName = "exporter"; // the logged-in account is refused
                Assert.Contains("正在工作", Assert.Throws<ApplicationException>(() => ImportSetting.Update(loaded)).Message);
            }
            finally
            {
                // BasePath is process-wide, so it is restored here, and the database copied into
                // the base directory is removed.
                AliFaFaPath.BasePath = baseDir;
                File.Delete(Path.Combine(baseDir, info.DbName));
            }
        }

        [Fact]
        public void PlanUpdaterRunFromAnExportImportsItsPlans()
        {
            Env.Session("plan-exporter");
            M.ProductManager.UpdateAliProducts(Env.Products(1, 2));
            M.ProductManager.SetProductsPlans(new List<Plan> { new Plan { ID = 2, TimePoint = new TimeSpan(8, 0, 0) } });
            // the install's Updater folder as the build makes it
            string updater = Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater")).FullName;
            // The updater files from the install folder under Env.Root are copied into the base
            // directory's Updater folder so that the export carries the plan updater program.
            foreach (string file in Directory.GetFiles(Path.Combine(Env.Root, "install", "Updater")))
                File.Copy(file, Path.Combine(updater, Path.GetFileName(file)), true);
            string outDir = Env.TempDir(), install = Env.TempDir();
            ExportSetting.ExportSettingFile(new ImportInfo { AliName = "plan-importer", DbName = "UserDB.dll", UpReporst = true }, Path.Combine(outDir, "plans.zip"));

            File.Copy(AliFaFaPath.OrgDataBaseFilePath, Path.Combine(install, "UserData.mdb"));
            // BasePath points at the install only while the registry entry and the database path
            // are worked out, then goes back to the base directory for the rest of the test.
            AliFaFaPath.BasePath = install;
            PathManager.SaveRunPathToReg("plan-importer");
            string db = AliFaFaPath.GetUserDataBaseFilePath("plan-importer");
            AliFaFaPath.BasePath = AppDomain.CurrentDomain.BaseDirectory;
            var plans = new ReporstPlanTableAdapter { Connection = new System.Data.OleDb.OleDbConnection(AliFaFaPath.GetConnectString(db)) };
            // the updater tells its result in a message box, which stays open until it is killed
            var process = Process.Start(new ProcessStartInfo("mono", "AliFaFaPlanUpdater.exe") { WorkingDirectory = Path.Combine(outDir, "plans"), UseShellExecute = false });
            try
            {
                // The wait, with a limit of 60, ends when the updater has written exactly one
                // plan; File.Exists keeps the query off a database that doesn't exist yet.
                Env.Wait(() => File.Exists(db) && plans.GetAllPlans().Rows.Count == 1, 60);
            }
            finally
            {
                process.Kill();
            }
        }

        [Fact]
        public void BackUpIsZippedAndUnzippedForUpgrade()
        {
            string install = Env.TempDir();
            File.WriteAllText(Path.Combine(install, "AliFaFa.txt"), "program");
            Directory.CreateDirectory(Path.Combine(install, "Datas", "user"));
            File.WriteAllText(Path.Combine(install, "Datas", "user", "Settings.xml"), "<s/>");
            // Called with only a comment, ZipAliFaFa writes the backup where GetBackUpFiles finds
            // it, and the comment is stored as the zip file comment.
            BackUpProcess.ZipAliFaFa(install, "备份说明");
            string zip = BackUpProcess.GetBackUpFiles(install).Single();
            Assert.Equal("备份说明", FileUnZiper.GetZipFileComment(zip));

            string target = Env.TempDir();
            // UnZipAliFaFa unpacks into a folder named AliFaFaUpFolderName inside the target and
            // keeps the folder tree below it.
            BackUpProcess.UnZipAliFaFa(target, zip);
            string staged = Path.Combine(target, BackUpProcess.AliFaFaUpFolderName);
            Assert.Equal("program", File.ReadAllText(Path.Combine(staged, "AliFaFa.txt")));
            Assert.True(File.Exists(Path.Combine(staged, "Datas", "user", "Settings.xml")));
            // A file that only has a .zip name must make UnZipAliFaFa throw; ThrowsAny accepts any
            // exception type.
            File.WriteAllText(Path.Combine(target, "other.zip"), "not a zip");
            Assert.ThrowsAny<Exception>(() => BackUpProcess.UnZipAliFaFa(target, Path.Combine(target, "other.zip")));
        }

        /// <summary>
        /// A stream that can't seek, as a streamed writer writes to: entries then record their sizes after their data.
        /// </summary>
        private class OneWayStream : MemoryStream
        {
            public override bool CanSeek { get { return false; } }
        }

        [Fact]
        public void ArchiveWithSizesAfterTheDataIsUnzipped()
        {
            var buffer = new OneWayStream();
            using (var zip = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(buffer))
            {
                // Because the stream can't seek, the entry's local header carries no sizes, and
                // FileUnZiper has to take the 5000 bytes from the descriptor written after the
                // data.
                zip.PutNextEntry(new ICSharpCode.SharpZipLib.Zip.ZipEntry("AliFaFa/AliFaFa.txt"));
                byte[] data = System.Text.Encoding.ASCII.GetBytes(new string('x', 5000));
                zip.Write(data, 0, data.Length);
            }
            string dir = Env.TempDir(), zipFile = Path.Combine(dir, "streamed.zip");
            // Leaving the using block finished the archive and closed the buffer;
            // MemoryStream.ToArray still returns the bytes after the stream is closed.
            File.WriteAllBytes(zipFile, buffer.ToArray());
            FileUnZiper.UnZip(zipFile, Path.Combine(dir, "out"));
            Assert.Equal(5000, new FileInfo(Path.Combine(dir, "out", "AliFaFa", "AliFaFa.txt")).Length);
        }

        [Fact]
        public void EmptyFolderIsZipped()
        {
            string empty = Env.TempDir(), zip = Path.Combine(Env.TempDir(), "empty.zip");
            // A folder with no files must still give an archive that carries the comment.
            BackUpProcess.ZipAliFaFa(empty, zip, "空");
            Assert.Equal("空", FileUnZiper.GetZipFileComment(zip));
            File.Delete(zip); // the archive is closed
        }

        [Fact]
        public void RankingIsSearchedAndStored()
        {
            Env.Session("hztools", "hz2024");
            // The searcher stores its results in the user database of the session's account.
            var searcher = new RankingSearcher(AliFaFaPath.GetUserDataConnectString());
            // One keyword finds the seller's product and the other finds none; both searches are
            // stored, and the miss has a Top of zero or less.
            searcher.GetRanking("扳手", "hztools");
            searcher.GetRanking("没有的商品", "hztools");
            var found = searcher.GetRankingInfos("扳手", DateTime.Now).Single();
            Assert.True(found.Top > 0);
            Assert.Contains("扳手", found.Title);
            // Looking the record up by its stored ID returns the same ranking.
            Assert.Equal(found.Top, searcher.GetRankingInfos(found.ID).Single().Top);
            Assert.True(searcher.GetRankingInfos("没有的商品", DateTime.Now).Single().Top <= 0);
        }

        [Fact]
        public void RankingsSearchedAtOnceAreAllStored()
        {
            Env.Session("hztools", "hz2024");
            var searcher = new RankingSearcher(AliFaFaPath.GetUserDataConnectString());
            var errors = new List<Exception>();
            // Six threads each run four search-and-read rounds on one shared RankingSearcher, so
            // 24 searches reach the database at the same time.
            var workers = Enumerable.Range(0, 6).Select(i => new System.Threading.Thread(() =>
            {
                try
                {
                    for (int n = 0; n < 4; n++)
                    {
                        searcher.GetRanking("扳手", "hztools");
                        searcher.GetRankingInfos("扳手", DateTime.Now);
                    }
                }
                catch (Exception ex)
                {
                    // List is not thread-safe, so errors are added under a lock.
                    lock (errors) errors.Add(ex);
                }
            })).ToList();
            workers.ForEach(w => w.Start());
            // Join waits for every worker before the checks, and 24 stored rows show that none of
            // the concurrent searches was lost.
            workers.ForEach(w => w.Join());
            Assert.Empty(errors);
            Assert.Equal(24, searcher.GetRankingInfos("扳手", DateTime.Now).Count);
        }

        [Fact]
        public void TimeIsQueriedFromTheTimeServer()
        {
            // GetNetworkTime takes a host:port string, and the time from the local server must lie
            // within two seconds of the local clock.
            DateTime time = SynchronizeTimeHelper.GetNetworkTime("127.0.0.1:" + Env.SntpPort);
            Assert.InRange((time - DateTime.Now).TotalSeconds, -2, 2);
            bool? reported = null;
            var helper = new SynchronizeTimeHelper();
            helper.OnSynchronizeTimeUpdated += (s, ok) => reported = ok;
            // The maintenance callback is given a null state, and its result arrives through
            // OnSynchronizeTimeUpdated.
            helper.OnMaintenanceProcess(null);
            Assert.NotNull(reported); // false here: setting the clock is a Windows call
            // Env.Port is not the time server, so the query must fail with a SocketException
            // instead of returning a time.
            Assert.ThrowsAny<SocketException>(() => SynchronizeTimeHelper.GetNetworkTime("127.0.0.1:" + Env.Port));
        }
    }
}
