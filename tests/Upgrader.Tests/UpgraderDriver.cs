using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using AliFaFaUpgrader;

namespace Upgrader.Tests
{
    /// <summary>
    /// Runs UpgraderForm in an AppDomain whose base folder is a temporary install (the form works on
    /// AppDomain.CurrentDomain.BaseDirectory), clicks through the wizard as a user would, answers every
    /// message box with OK (or Yes, once asked to) and returns what the pages showed.
    /// </summary>
    public class UpgraderDriver : MarshalByRefObject
    {
        private UpgraderForm form;
        private bool yes;

        /// <summary>
        /// "Download newest": the versions, memo and message once the version file is read, then 更新; ends
        /// when the form closes after starting the copier, or with the error it shows; or, to leave, closes the
        /// window while the restore point is made, answers Yes and returns once the form is gone.
        /// </summary>
        public string[] Update(string proxy, bool leave = false)
        {
            WebRequest.DefaultWebProxy = new WebProxy(proxy);
            return Run(() =>
            {
                Next();
                Wait(() => Control("downloadFileBut").Visible && Text("downloadFileBut") == "更新");
                var seen = new[] { Text("curVerLab"), Text("newVerLab"), Text("newVerMemoTxtBox"), Text("upAliFaFaMsgLab") };
                Click("downloadFileBut");
                if (leave) return Leave(() => Text("upAliFaFaMsgLab") == "正在创建还原点");
                Wait(() => form.IsDisposed || Control("upAliFaFaWarningBox").Visible);
                return form.IsDisposed ? seen : seen.Concat(new[] { Text("upAliFaFaWarningBox") }).ToArray();
            });
        }

        /// <summary>
        /// "Create restore point" with the given memo: returns the page's message when it is done, or, to leave,
        /// closes the window while it is made, answers Yes and returns once the form is gone.
        /// </summary>
        public string[] CreateRestorePoint(string memo, bool leave = false)
        {
            return Run(() =>
            {
                ((CheckBox)Control("zipAliFaFaCheckBoxX")).Checked = true;
                Next();
                Control("zipAliFaFaMemoTxt").Text = memo;
                Click("zipAliFaFaBut");
                if (leave) return Leave(() => Text("zipAliFaFaMessageLab") == "开始创建还原点");
                Wait(() => Text("zipAliFaFaMessageLab").Contains("成功") || Control("zipAliFaFaWarningBox").Visible);
                return new[] { Text("zipAliFaFaMessageLab") };
            });
        }

        /// <summary>
        /// "Restore": the listed backups, the memo shown and the dates bolded on the calendar, then restores
        /// the selected one; ends when the form closes after starting the copier.
        /// </summary>
        public string[] Restore()
        {
            return Run(() =>
            {
                ((CheckBox)Control("unZipAliFaFaCheckBoxX")).Checked = true;
                Next();
                var items = ((ListView)Control("zipListViewEx")).Items.Cast<ListViewItem>().Select(i => i.Text);
                var bolded = ((MonthCalendar)Control("monthCalendar")).BoldedDates.Select(d => d.ToString("yyyy-MM-dd"));
                var seen = new[] { string.Join(",", items), Text("zipAliFaFaMemoLab"), string.Join(",", bolded) };
                Click("unZipBut");
                Wait(() => form.IsDisposed || Control("unZipWarningBox").Visible);
                return form.IsDisposed ? seen : seen.Concat(new[] { Text("unZipWarningBox") }).ToArray();
            });
        }

        private string[] Run(Func<string[]> steps)
        {
            string[] result = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                var answer = new System.Windows.Forms.Timer { Interval = 200 };
                answer.Tick += (s, e) =>
                {
                    foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    {
                        var answerYes = yes ? box.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Yes") : null;
                        if (answerYes != null) answerYes.PerformClick(); else box.Close();
                    }
                };
                try
                {
                    form = new UpgraderForm();
                    form.Show();
                    answer.Start();
                    result = steps();
                    if (!form.IsDisposed) form.Close();
                }
                catch (Exception e)
                {
                    error = e;
                }
                answer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) throw new ApplicationException(error.ToString());
            return result;
        }

        /// <summary>
        /// Once the restore point is being made, closes the window and answers Yes to leave.
        /// </summary>
        private string[] Leave(Func<bool> makingRestorePoint)
        {
            Wait(makingRestorePoint);
            yes = true;
            form.Close();
            Wait(() => form.IsDisposed);
            return null;
        }

        private void Wait(Func<bool> done)
        {
            var end = DateTime.Now.AddSeconds(60);
            while (!done())
            {
                if (DateTime.Now > end) throw new TimeoutException(string.Join(" | ", new[] { "upAliFaFaMsgLab", "upAliFaFaWarningBox", "zipAliFaFaMessageLab", "unzipMessage", "unZipWarningBox" }.Select(Text)));
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        private Control Control(string name)
        {
            return (Control)typeof(UpgraderForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private string Text(string name)
        {
            return Control(name).Text;
        }

        private void Click(string name)
        {
            ((Button)Control(name)).PerformClick();
        }

        private void Next()
        {
            Find(form, "下一步").PerformClick();
        }

        private static Button Find(Control parent, string text)
        {
            return parent.Controls.Cast<Control>().Select(c => c is Button b && b.Text == text ? b : Find(c, text)).FirstOrDefault(b => b != null);
        }
    }
}
