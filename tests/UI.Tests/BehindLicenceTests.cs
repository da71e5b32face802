/*
 * Drives the program's forms and managers as they run after a login: sign-in, the browser repost
 * in safe mode, the product list fetch, the work monitor window, the new-version offer and the
 * settings form. Each test is constructed with LoggedIn.Ensure and Ui.UseFormsContext first. The
 * tests share AliFaFaManager.Manager, so its stored products, plans, repost thread and settings
 * carry from one test to the next, and tests undo what they change. Several tests count requests
 * on TestSite before and after an action to prove that the action went out over the network.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.Editors;
using Xunit;
using X.AliFaFa.Data.Plans;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.LoginProcess;
using X.AliFaFa.Funcs.Reporst;
using X.AliFaFa.Funcs.Settings;
using X.AliFaFa.Funcs.WebBrowser;
using X.AliFaFa.UI.ProductInfo;
using X.AliFaFa.UI.Reporst;
using X.AliFaFa.UI.Settings;
using X.AliFaFa.UI.WebBrowser;

namespace X.AliFaFa.UI.Tests
{
    /// <summary>
    ///     What follows the login as Program.Main runs it, begun behind the licence check with the
    ///     logged-in user set up as LoginForm would (see LoggedIn).
    /// </summary>
    [Collection("UI")]
    public class BehindLicenceTests
    {
        public BehindLicenceTests()
        {
            LoggedIn.Ensure();
            Ui.UseFormsContext();
        }

        /// <summary>
        /// Fetches the product list only when none is stored, so tests that need products don't
        /// fetch it every time.
        /// </summary>
        private static void EnsureProducts()
        {
            if (AliFaFaManager.Manager.ProductManager.GetAliProductCount() > 0) return;
            Ui.CloseAfter<EnumProductForm>(60);
            EnumProductForm.CheckAndUpdataAliProduct();
        }

        [Fact]
        public void SignInSetsTheCookie()
        {
            // A wrong password must fail; the right one must succeed, with its message shown if
            // not, and leave the session cookie in LoginCnAliBaBaProcess.CookieString.
            var wrong = LoginHelpForm.Login(LoggedIn.Name, "wrong");
            Assert.False(wrong.Success);
            var result = LoginHelpForm.Login(LoggedIn.Name, LoggedIn.Pass);
            Assert.True(result.Success, result.Message);
            Assert.Contains("ali_session=", LoginCnAliBaBaProcess.CookieString);
        }

        /// <summary>
        ///     Safe mode reposts through the browser, which the sign-in (on LoginForm's worker thread) signs in too;
        ///     立即重发 with two products lists both while the UI thread, which raises the browser's events, keeps pumping.
        /// </summary>
        [Fact]
        public void SafeModeSignInLetsTheBrowserRepostEachProductNow()
        {
            EnsureProducts();
            // SafeMode is static, so it is turned off in finally to keep it from reaching later
            // tests.
            AliFaFaManager.SafeMode = true;
            bool frozen = false;
            // Frees a UI thread stuck waiting for the previous repost, so a freeze fails the test instead of hanging it.
            var watchdog = new System.Threading.Timer(delegate { frozen = true; ReposteLock.Release(); }, null, 30000, Timeout.Infinite);
            try
            {
                MSBrowserForm.StartBrowser();
                LoginAliBaBaEventArgs result = null;
                // The login runs on its own thread, as it does from LoginForm, and the test fails
                // unless the thread ends within the limit of 60 with a successful result.
                var login = new Thread(() => result = LoginHelpForm.Login(LoggedIn.Name, LoggedIn.Pass));
                login.Start();
                Assert.True(Ui.Pump(() => !login.IsAlive, 60) && result.Success);
                // Products 1001004 and 1001005 are listed, and the request count for 1001005 is
                // taken first so that a repost of it can be proven afterwards.
                var products = AliFaFaManager.Manager.ProductManager.GetAllAliProductInfo().Where(p => p.ID == 1001004 || p.ID == 1001005).ToList();
                int before = TestSite.CountRequests("singleOperOfferId=1001005");
                using (var form = new ReporstForm { Products = products })
                {
                    form.Show();
                    var rows = Ui.Find<ListView>(form, "productsListView").Items;
                    // The repost is done when every row's second column reads 成功.
                    Assert.True(Ui.Pump(() => rows.Cast<ListViewItem>().All(r => r.SubItems[1].Text == "成功"), 60));
                    Assert.False(frozen, "the UI thread waited for the browser");
                    Assert.True(TestSite.CountRequests("singleOperOfferId=1001005") > before);
                }
            }
            finally
            {
                watchdog.Dispose();
                AliFaFaManager.SafeMode = false;
            }
        }

        /// <summary>
        /// Deriving from AliProductCnReportProcess gives the watchdog access to UnLock, which frees
        /// a UI thread waiting for the previous repost.
        /// </summary>
        private class ReposteLock : AliProductCnReportProcess
        {
            public static void Release()
            {
                UnLock();
            }
        }

        [Fact]
        public void ProductFetchStoresTheSellersList()
        {
            // More offerlist requests after the call than before prove that UpdataAliProduct
            // fetched the seller's list pages and did not reuse the stored products.
            int lists = TestSite.CountRequests("acmetools.cn.alibaba.com/offerlist-");
            Ui.CloseAfter<EnumProductForm>(60);
            EnumProductForm.UpdataAliProduct();
            Assert.True(TestSite.CountRequests("acmetools.cn.alibaba.com/offerlist-") > lists);
            var products = AliFaFaManager.Manager.ProductManager.GetAllAliProductInfo();
            // The seller's list holds 20 products, one of them 1001001 with the expected title.
            Assert.Equal(20, products.Count);
            Assert.Contains(products, p => p.ID == 1001001 && p.Title == "艾克玛 扳手 8寸");
            // With a stored list the check at start fetches nothing.
            lists = TestSite.CountRequests("offerlist-");
            EnumProductForm.CheckAndUpdataAliProduct();
            Assert.Equal(lists, TestSite.CountRequests("offerlist-"));
        }

        [Fact]
        public void MonitorWindowStartsRepostThreadAndShowsAFinishedRepost()
        {
            EnsureProducts();
            Assert.True(LoginHelpForm.Login(LoggedIn.Name, LoggedIn.Pass).Success);
            // The plan's time is five seconds in the past, so it is already due when the monitor
            // window starts the repost thread.
            var due = new Plan { ID = 1001004, TimePoint = DateTime.Now.TimeOfDay - TimeSpan.FromSeconds(5) };
            AliFaFaManager.Manager.ProductManager.SetProductsPlans(new List<Plan> { due });
            using (var form = new WorkMonitorForm())
            {
                form.Show();
                var list = Ui.Find<ListViewEx>(form, "repostListView");
                // Rows are keyed by product ID, and SubItems[5] holds the repost result.
                Assert.True(Ui.Pump(() => list.Items["1001004"] != null && list.Items["1001004"].SubItems[5].Text == "成功", 60),
                            "no finished repost");
                Assert.True(AliFaFaManager.Manager.RepostManager.RepostThreadIsRunning);
                Assert.Equal("重发线程：运行中", Ui.Find<LabelX>(form, "threadStateLab").Text);
                Assert.Contains("艾克玛 套筒", list.Items["1001004"].SubItems[1].Text);
                Assert.StartsWith("今日已重发：1 次", Ui.Find<LabelX>(form, "todayCountLab").Text);

                // The button opens MainForm, recognised by 计划编辑器 in its title.
                Ui.Find<ButtonX>(form, "openMainFormButX").PerformClick();
                Assert.True(Ui.Pump(() => Application.OpenForms.OfType<MainForm>().Any(f => f.Text.Contains("计划编辑器"))));
                Application.OpenForms.OfType<MainForm>().First().Close();
                form.Close();
            }
            // The repost thread and the plans belong to the shared manager, so they are stopped
            // and cleared for later tests.
            AliFaFaManager.Manager.RepostManager.StopRepostThread();
            AliFaFaManager.Manager.ProductManager.CleanAllProductsPlans();
        }

        [Fact]
        public void MonitorWindowOffersANewerVersion()
        {
            int port;
            var site = TestSite.Launch("--quiet --package-dir stubs/site --package-version 9.9.9.9", out port);
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            try
            {
                using (var form = new WorkMonitorForm())
                {
                    form.Show();
                    // Answers the offer's message box with No and returns a function that gives
                    // the box text once the box has been seen.
                    var box = PlanEditor.OnMessageBox(DialogResult.No);
                    // As the maintenance timer does: from a pool thread.
                    ThreadPool.QueueUserWorkItem(delegate { AliFaFaManager.Manager.AliFaFaVersionChecker.CheckAliFaFaNewVersion(); });
                    Assert.True(Ui.Pump(() => box() != null), "no offer shown");
                    Assert.StartsWith("发现新版本:", box());
                    form.Close();
                }
            }
            finally
            {
                // The default proxy goes back to TestSite.Proxy, and the repost thread the monitor
                // started is stopped before the site is killed.
                WebRequest.DefaultWebProxy = new WebProxy(TestSite.Proxy);
                AliFaFaManager.Manager.RepostManager.StopRepostThread();
                site.Kill();
            }
        }

        [Fact]
        public void SettingsSavedFromSettingsFormAreLoadedBack()
        {
            using (var form = new SettingsForm())
            {
                form.Show();
                // The controls are set directly and okButX saves; DialogResult.OK shows that the
                // save path was taken.
                Ui.Find<IntegerInput>(form, "timeOutInput").Value = 17;
                Ui.Find<CheckBoxX>(form, "disableAutoUpdatePlansCheckX").Checked = true;
                Ui.Find<CheckBoxX>(form, "autoStartCheckX").Checked = true;
                Ui.Find<ButtonX>(form, "okButX").PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // The file saved for LoggedIn.Name holds the 17 minutes as ReporstTimeOut and both
            // checked boxes, while AutoLogin, left alone, stays false.
            var loaded = SettingsManager.LoadUserSettings(LoggedIn.Name);
            Assert.Equal(TimeSpan.FromMinutes(17), loaded.ReporstTimeOut);
            Assert.True(loaded.DisableAutoUpdatePlans);
            Assert.True(loaded.AutoStart);
            Assert.False(loaded.AutoLogin);
            Assert.True(AliFaFaManager.Manager.Settings.HasSetting);
        }
    }
}
