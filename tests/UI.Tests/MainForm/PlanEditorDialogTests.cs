/*
 * Drives MainForm's plan-editor handlers through PlanEditor and checks what each dialog leaves in
 * the product store and on screen. Each test opens a PlanEditor in a using block and selects rows.
 * It registers a callback with OnDialog or OnMessageBox that fills in and confirms the next
 * dialog, then calls the handler by name with Click. Results are read back through
 * PlanEditor.PlanOf, PlanEditor.Products and private controls fetched with Get. A callback is
 * always registered before the click that opens its dialog. The tests share the "UI" collection,
 * so xUnit runs them one after another.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using X.AliFaFa.Data.Plans;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.Ranking;
using X.AliFaFa.Funcs.Reporst;
using X.AliFaFa.UI.Ranking;
using X.AliFaFa.UI.Reporst;
using X.AliFaFa.UI.ProductInfo;
using X.AliFaFa.UI.WebBrowser;

namespace X.AliFaFa.UI.Tests
{
    /// <summary>
    ///     Each dialog of the plan editor doing its job, opened through MainForm's own handlers on a
    ///     selection of the seller's products (see PlanEditor).
    /// </summary>
    [Collection("UI")]
    public class PlanEditorDialogTests
    {
        /// <summary>
        /// The picker holds a full DateTime; today's date plus the offset makes its time of day
        /// equal to the wanted TimeSpan.
        /// </summary>
        private static void SetTime(Form form, string field, TimeSpan time)
        {
            PlanEditor.Get<DateTimePicker>(form, field).Value = DateTime.Today + time;
        }

        [Fact]
        public void PointFormGivesTheSelectionOneTimeThatListAndChartShow()
        {
            using (var editor = new PlanEditor())
            {
                // Rows 0, 2 and 4 are chosen, leaving row 1 unselected for the null check below.
                var chosen = editor.Select(0, 2, 4);
                // Registered before the click below, because that click is what opens the point
                // dialog.
                PlanEditor.OnDialog<ReporstPointForm>(f =>
                {
                    SetTime(f, "pointTimeIpt", new TimeSpan(0, 5, 7));
                    PlanEditor.ClickButton(f, "okButX");
                });
                editor.Click("setPointPLanButItem_Click");
                // Every selected product gets the same time point, 00:05:07.
                foreach (var p in chosen) Assert.Equal(new TimeSpan(0, 5, 7), PlanEditor.PlanOf(p.ID).TimePoint);
                Assert.Null(PlanEditor.PlanOf(editor.Rows[1].ID));
                // The third cell of row 2 shows the new time as hh:mm:ss.
                Assert.Equal("00:05:07", editor.Cells(2)[2]);
                editor.Click("showPlanTimeButItem_Click");
                // Lets the chart handle pending window messages before its points list is read.
                Application.DoEvents();
                var points = PlanEditor.Get<List<ReporstShowInfo>>(editor.Get<ReporstChartCtrl>("reporstChartCtrl"), "points");
                // The three plans at 00:05:07 are counted under the 00:05:00 point, so the chart
                // groups by a coarser time than the plans hold.
                Assert.Equal(3, points.First(p => p.Time == new TimeSpan(0, 5, 0)).Point);
            }
        }

        [Fact]
        public void PlanDialogsWarnOnAnEmptySelectionAndSpreadASelection()
        {
            using (var editor = new PlanEditor())
            {
                // box returns the text of the message that was shown; clicking with nothing
                // selected must bring up a box starting with "警告".
                var box = PlanEditor.OnMessageBox(DialogResult.OK);
                editor.Click("setPLanButItem_Click");
                Assert.StartsWith("警告", box());
                var chosen = editor.Select(0, 1, 2, 3);
                PlanEditor.OnDialog<ReporstGuideForm>(f =>
                {
                    // Unchecking randomSelectCBX keeps the spread times predictable for the assert
                    // below.
                    PlanEditor.Get<CheckBox>(f, "randomSelectCBX").Checked = false;
                    PlanEditor.ClickButton(f, "okButX");
                });
                editor.Click("setPLanButItem_Click");
                var span = AliFaFaManager.Manager.Settings.ResportTimeSpan.TimeOfDay;
                var times = chosen.Select(p => PlanEditor.PlanOf(p.ID).TimePoint).ToList();
                // Through this dialog, each selected product's time is exactly ResportTimeSpan
                // later than the previous one.
                for (var i = 1; i < 4; i++) Assert.Equal(span, times[i] - times[i - 1]);
                PlanEditor.OnDialog<ReporstEndTimeForm>(f =>
                {
                    PlanEditor.Get<CheckBox>(f, "randomSelectCBX").Checked = false;
                    SetTime(f, "beginTimeIpt", new TimeSpan(8, 0, 0));
                    SetTime(f, "endTimeIpt", new TimeSpan(11, 0, 0));
                    PlanEditor.ClickButton(f, "okButX");
                });
                editor.Click("setBeginEndPLanButItem_Click");
                // Four products spread from 08:00 to 11:00: three gaps over three hours put them
                // at 8, 9, 10 and 11 o'clock.
                Assert.Equal(new[] { 8, 9, 10, 11 }, chosen.Select(p => PlanEditor.PlanOf(p.ID).TimePoint.Hours));
            }
        }

        [Fact]
        public void OffsetFormMovesThePlansOfTheSelection()
        {
            using (var editor = new PlanEditor())
            {
                var chosen = editor.Select(0, 1, 2);
                // Only the first two chosen products get plans; the third stays without one, to
                // show the offset leaves unplanned products alone.
                PlanEditor.Products.SetProductsPlans(new List<Plan>
                {
                    new Plan { ID = chosen[0].ID, TimePoint = new TimeSpan(0, 10, 0) },
                    new Plan { ID = chosen[1].ID, TimePoint = new TimeSpan(0, 0, 30) }
                });
                PlanEditor.OnDialog<ReporstOffsetTimeForm>(f =>
                {
                    // The offset is -60 s plus 500 ms, a net -59.5 s.
                    PlanEditor.Get<NumericUpDown>(f, "secondIntegerInput").Value = -60;
                    PlanEditor.Get<NumericUpDown>(f, "millisecondIntegerInput").Value = 500;
                    PlanEditor.ClickButton(f, "okButX");
                });
                editor.Click("modifyPlanButItem_Click");
                // 00:10:00 minus 59.5 s gives 00:09:00.500.
                Assert.Equal(new TimeSpan(0, 0, 9, 0, 500), PlanEditor.PlanOf(chosen[0].ID).TimePoint);
                // 00:00:30 minus 59.5 s is -00:00:29.5, which wraps past midnight to 23:59:30.500.
                Assert.Equal(new TimeSpan(0, 23, 59, 30, 500), PlanEditor.PlanOf(chosen[1].ID).TimePoint);
                Assert.Null(PlanEditor.PlanOf(chosen[2].ID));

                // With only the first product selected, clearing affects it, while the second
                // keeps its plan.
                editor.Select(0);
                // Answers Yes to the confirmation that clearing asks for.
                PlanEditor.OnMessageBox(DialogResult.Yes);
                editor.Click("cleanPLanButItem_Click");
                Assert.Null(PlanEditor.PlanOf(chosen[0].ID));
                Assert.NotNull(PlanEditor.PlanOf(chosen[1].ID));
                PlanEditor.OnMessageBox(DialogResult.Yes);
                // Clearing all reaches every stored product, not just the selection.
                editor.Click("cleanAllPLanButItem_Click");
                Assert.All(PlanEditor.Products.GetAllAliProductInfo(), p => Assert.Null(p.Plan));
            }
        }

        [Fact]
        public void KeyWordFormsSetTheKeywordOfTheSelectionAndByTitle()
        {
            using (var editor = new PlanEditor())
            {
                var chosen = editor.Select(3, 4);
                PlanEditor.OnDialog<KeyWordForm>(f =>
                {
                    // The spaces around the keyword are trimmed before it is stored, as the next
                    // assert shows.
                    PlanEditor.Get<ComboBox>(f, "keyWordComboBox").Text = " 促销 ";
                    PlanEditor.ClickButton(f, "okButX");
                });
                editor.Click("setKeyWordButItem_Click");
                Assert.All(chosen, p => Assert.Equal("促销", PlanEditor.Products.GetAliProductInfo(p.ID).KeyWord));
                // Row 3's first cell shows the keyword.
                Assert.Equal("促销", editor.Cells(3)[0]);

                PlanEditor.OnDialog<AutoKeyWordsForm>(f =>
                {
                    // Keys come one per line and are split on spaces, giving 扳手, 钳子 and 8寸 in that
                    // order.
                    PlanEditor.Get<TextBox>(f, "keyWordsTextBoxX").Text = "扳手\r\n钳子 8寸";
                    PlanEditor.ClickButton(f, "okButX");
                });
                editor.Click("autoSetKeyWordButItem_Click");
                var all = PlanEditor.Products.GetAllAliProductInfo();
                // A key matches only as a whole word of the title, either at its end or between
                // spaces.
                Assert.All(all.Where(p => p.Title.EndsWith(" 扳手") || p.Title.Contains(" 扳手 ")), p => Assert.Equal("扳手", p.KeyWord));
                // A later key replaces a keyword only when it is longer: "8寸" leaves "扳手".
                Assert.Equal("扳手", all.First(p => p.Title == "艾克玛 扳手 8寸").KeyWord);
                // A title holding none of the earlier keys takes 8寸 on its own.
                Assert.Equal("8寸", all.First(p => p.Title == "艾克玛 套筒 8寸").KeyWord);
            }
        }

        [Fact]
        public void RepostFormRepostsTheSelectionNowAndShowsEachResult()
        {
            Assert.True(LoginHelpForm.Login(LoggedIn.Name, LoggedIn.Pass).Success);
            using (var editor = new PlanEditor())
            {
                var chosen = editor.Select(5, 6);
                // The request count is taken before the repost, so the later comparison proves the
                // repost reached the test site for the first product.
                int before = TestSite.CountRequests("singleOperOfferId=" + chosen[0].ID);
                editor.Click("reporstInfo_Click");
                // The repost window stays open after Click returns, so it is found among the open
                // forms rather than through OnDialog.
                var form = Application.OpenForms.OfType<ReporstForm>().Single();
                var rows = PlanEditor.Get<ListView>(form, "productsListView").Items;
                // Waits up to 60 seconds for every row's second column to read 成功.
                Assert.True(Ui.Pump(() => rows.Cast<ListViewItem>().All(r => r.SubItems[1].Text == "成功"), 60));
                Assert.Equal(chosen[1].Title, rows[1].Text);
                // The state label counts total, finished and successful reposts; all three are 2
                // here.
                Assert.Equal("共2条，已完成2条，成功2条", PlanEditor.Get<Label>(form, "stateLabelX").Text);
                Assert.True(TestSite.CountRequests("singleOperOfferId=" + chosen[0].ID) > before);
                form.Close();
            }
        }

        [Fact]
        public void ReportAndRankingWindowsShowTheStoredHistory()
        {
            using (var editor = new PlanEditor())
            {
                // Two history records are saved directly: one lasts a second without error, the
                // other carries an Error, so the summary holds both a success and a failure.
                var history = new ReporstHistoryManager();
                var now = DateTime.Now;
                history.SaveFinishedDataToDB(new RepostProcessEventArgs { ID = editor.Rows[0].ID, BeginTime = now, EndTime = now.AddSeconds(1) });
                history.SaveFinishedDataToDB(new RepostProcessEventArgs { ID = editor.Rows[1].ID, BeginTime = now, EndTime = now, Error = new Exception("失败了") });
                // Today's history is read after saving, so the expected counts include both new
                // records and any that were already stored.
                var today = AliFaFaManager.Manager.RepostManager.GetLastPorstHistorys();
                string summary = null;
                var titles = new List<string>();
                // Reads the summary and the title column before closing, since the dialog is gone
                // once the click returns.
                PlanEditor.OnDialog<SmallReportForm>(f =>
                {
                    summary = PlanEditor.Get<Label>(f, "summaryLabelX").Text;
                    titles.AddRange(PlanEditor.Get<ListView>(f, "historyListView").Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
                    f.Close();
                });
                editor.Click("showsmallReportTableButItem_Click");
                Assert.Contains(editor.Rows[0].Title, titles);
                Assert.Contains(string.Format("共重发{0}次，成功{1}次，失败{2}次", today.Count, today.Count(h => h.Success), today.Count(h => !h.Success)), summary);

                // Rankings are listed for the keywords the products carry.
                PlanEditor.Products.SetProductKeyWord("扳手", editor.Rows.Take(1).ToList());
                // Runs a ranking search for 扳手 under the logged-in account, so the ranking window
                // has data for that keyword.
                new RankingSearcher(AliFaFaPath.GetUserDataConnectString()).GetRanking("扳手", LoggedIn.Name);
                editor.Click("rainkInfosButItem_Click");
                var ranking = Application.OpenForms.OfType<RankingForm>().Single();
                // The ranking list must hold a row whose text is the keyword.
                Assert.Contains(PlanEditor.Get<ListView>(ranking, "rankingListView").Items.Cast<ListViewItem>(), i => i.Text == "扳手");
                ranking.Close();
            }
        }

        [Fact]
        public void PlansUploadedToTheHostComeBackThroughTheUpdateForm()
        {
            using (var editor = new PlanEditor())
            {
                var id = editor.Rows[7].ID;
                PlanEditor.Products.SetProductsPlans(new List<Plan> { new Plan { ID = id, TimePoint = new TimeSpan(6, 6, 6) } });
                // Exporting and then clearing all plans means the plan can only come back through
                // the import below.
                PlanEditor.Products.ExportProductsPlansToFtp();
                PlanEditor.Products.CleanAllProductsPlans();
                AliFaFaManager.Manager.Settings.LastAutoUpdatePlansTime = DateTime.MinValue;
                var messages = new List<string>();
                PlanEditor.OnDialog<UpNetPlansPlansForm>(f =>
                {
                    // The close button is enabled once the update has ended; waits up to 60
                    // seconds for that.
                    Ui.Pump(() => PlanEditor.Get<Button>(f, "closeButX").Enabled, 60);
                    messages.AddRange(PlanEditor.Get<ListBox>(f, "messageListBox").Items.Cast<string>());
                    PlanEditor.ClickButton(f, "closeButX");
                });
                editor.Click("importFromWebButtonItem_Click");
                // One of the logged lines must end in 更新完成.
                Assert.Contains(messages, m => m.EndsWith("更新完成"));
                Assert.Equal(new TimeSpan(6, 6, 6), PlanEditor.PlanOf(id).TimePoint);
            }
        }

        [Fact]
        public void ClassFormStoresEachProductsClassAsItsMemo()
        {
            using (var editor = new PlanEditor())
            {
                var chosen = editor.Select(0, 2);
                // Created and shown directly rather than through a MainForm handler. The products
                // to update go into UpAliProductInfos before Show.
                using (var form = new ProductUpClassForm())
                {
                    form.UpAliProductInfos.AddRange(chosen);
                    form.Show();
                    // Pumps until the state label reads 更新完成; the form is disposed only after
                    // that.
                    Assert.True(Ui.Pump(() => PlanEditor.Get<Label>(form, "stateLabelX").Text == "更新完成", 60));
                }
                // Each product's class ends up in its Memo.
                Assert.Equal("五金工具-扳手", PlanEditor.Products.GetAliProductInfo(chosen[0].ID).Memo);
                Assert.Equal("五金工具-钳子", PlanEditor.Products.GetAliProductInfo(chosen[1].ID).Memo);
            }
        }

        [Fact]
        public void ExtInfoFormStoresTheBackOfficeInfoAndASecondClickCancelsIt()
        {
            using (var editor = new PlanEditor())
            {
                string done = null, cancelled = null;
                int recommends = 0;
                PlanEditor.OnDialog<AliProduct.UpDateAliProductsExtInfoForm>(f =>
                {
                    var state = PlanEditor.Get<Label>(f, "stateMsgLabelX");
                    // click() runs the form's non-public start handler through reflection, passing
                    // the form as sender; it is called three times below.
                    Action click = () => f.GetType().GetMethod("startButton_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });
                    click();
                    Ui.Pump(() => state.Text == "更新完成" || state.Text.StartsWith("发生错误"), 60);
                    done = state.Text;
                    // Counts recommend-offer requests after the first run has finished, as the
                    // baseline for the second run.
                    recommends = TestSite.CountRequests("recommend_offers");
                    // Started again and clicked once more while the worker signs in.
                    click();
                    click();
                    // Waits for either end state; the assert below requires 用户取消.
                    Ui.Pump(() => state.Text == "用户取消" || state.Text == "更新完成", 60);
                    cancelled = state.Text;
                    // This is the number of requests made during the cancelled run. Zero is
                    // expected, so the cancel stops the run before any recommend_offers request.
                    recommends = TestSite.CountRequests("recommend_offers") - recommends;
                    f.Close();
                });
                editor.Click("upExtInfoButtonItem_Click");
                Assert.Equal("更新完成", done);
                Assert.Equal("五金工具-扳手", PlanEditor.Products.GetAliProductInfo(1001001).ProductExtInfo.SubClass);
                Assert.Equal("用户取消", cancelled);
                Assert.Equal(0, recommends);
            }
        }

        [Fact]
        public void NoticeWindowClosedAndReopenedLeavesOnlyTheOpenOneTakingUpdates()
        {
            using (var editor = new PlanEditor())
            {
                // Opens the notice window, closes it and opens it again; each open creates a new
                // MessengerForm.
                editor.Click("ShoNoticeForm_Click");
                var closed = Application.OpenForms.OfType<Messenger.MessengerForm>().Single();
                closed.Close();
                editor.Click("ShoNoticeForm_Click");
                var open = Application.OpenForms.OfType<Messenger.MessengerForm>().Single();
                Assert.NotSame(closed, open);
                // Reads the notification manager's private OnNotificationUpdate delegate and lists
                // its subscribers.
                var handlers = PlanEditor.Get<Delegate>(AliFaFaManager.Manager.NotificationManager, "OnNotificationUpdate").GetInvocationList();
                // The closed form must be gone from the subscribers, and the open one must be
                // among them.
                Assert.DoesNotContain(handlers, d => d.Target == closed);
                Assert.Contains(handlers, d => d.Target == open);
                open.Close();
            }
        }

        [Fact]
        public void GuideDetailPanelAndAboutBox()
        {
            using (var editor = new PlanEditor())
            {
                // Selecting row 1 loads it into the detail control.
                var first = editor.Select(1)[0];
                var ctrl = editor.Get<AliProduct.AliProductCtrl>("aliProductCtrl");
                Assert.Equal(first.ID, ctrl.ID);
                Assert.Equal(first.Title, PlanEditor.Get<LinkLabel>(ctrl, "titleLinkLabel").Text);
                // One info row's second column shows the product price.
                Assert.Contains(PlanEditor.Get<ListView>(ctrl, "infoListView").Items.Cast<ListViewItem>(), i => i.SubItems[1].Text == first.Price);

                // Nested registration: the guide dialog's callback sets up the point dialog, then
                // clicks pointButX, which opens it.
                PlanEditor.OnDialog<PlanSettingGuideForm>(g =>
                {
                    PlanEditor.OnDialog<ReporstPointForm>(f =>
                    {
                        SetTime(f, "pointTimeIpt", new TimeSpan(7, 0, 0));
                        PlanEditor.ClickButton(f, "okButX");
                    });
                    PlanEditor.ClickButton(g, "pointButX");
                });
                editor.Click("postPlanbuttonX_Click");
                // Only row 1 is selected, yet every product ends at 07:00, so this route plans all
                // products.
                Assert.All(PlanEditor.Products.GetAllAliProductInfo(), p => Assert.Equal(new TimeSpan(7, 0, 0), p.Plan.TimePoint));

                string version = null;
                PlanEditor.OnDialog<AboutBox>(f =>
                {
                    version = PlanEditor.Get<Label>(f, "versionLabelX").Text;
                    f.Close();
                });
                editor.Click("aboutButItem_Click");
                // The version label text must start with "版本 ".
                Assert.StartsWith("版本 ", version);
            }
        }
    }
}
