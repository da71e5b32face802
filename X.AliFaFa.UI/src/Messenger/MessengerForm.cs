/*
 * Shows server notices in one reused window. The list is rebuilt on load and whenever the
 * notification manager reports an update; that event may arrive off the UI thread. Notices are
 * ordered newest first, with pinned ones placed ahead of the rest. The first item is then
 * selected, and the selection handler loads the notice body from a local file named by its FileID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using X.AliFaFa.Data.Messenger;
using X.AliFaFa.Funcs;

namespace X.AliFaFa.UI.Messenger
{
    /// <summary>
    /// 通知阅读器
    /// </summary>
    public partial class MessengerForm : System.Windows.Forms.Form
    {
        private static MessengerForm form;

        public MessengerForm()
        {
            InitializeComponent();
            // This handler runs InitUI on every update while the window is open; a closed window is
            // not reused, so it lets go of the updates.
            AliFaFaManager.Manager.NotificationManager.OnNotificationUpdate += NotificationManager_OnNotificationUpdate;
            FormClosed += delegate { AliFaFaManager.Manager.NotificationManager.OnNotificationUpdate -= NotificationManager_OnNotificationUpdate; };
        }

        private void NotificationManager_OnNotificationUpdate(object sender, Notice notice)
        {
            InitUI();
        }

        /// <summary>
        /// 显示通知窗口
        /// </summary>
        public static void ShowMessageForm()
        {
            // Created is false once the window has been closed, so a closed window is replaced by
            // a new one rather than reused.
            if (form == null || !form.Created)
            {
                form = new MessengerForm();
                form.Show();
            }
            if (form == null || !form.Created)
            {
                return;
            }
            // Brings back a minimized window and focuses it, whether it was just created or
            // already open.
            form.WindowState = FormWindowState.Normal;
            form.Activate();
        }

        private static int CompareNoticesNewestFirst(Notice x, Notice y)
        {
            if (x == null && y == null)
            {
                return 0;
            }
            if (x == null)
            {
                return 1;
            }
            if (y == null)
            {
                return -1;
            }
            // Arguments are reversed for newest first. The DateTime text is compared as a string,
            // so this follows time order only if every date is written in the same
            // largest-unit-first format.
            return string.Compare(y.DateTime, x.DateTime);
        }

        private void InitUI()
        {
            if (this.InvokeRequired)
            {
                // Runs again on the UI thread without blocking the caller.
                this.BeginInvoke(new MethodInvoker(InitUI));
                return;
            }
            List<Notice> notices = AliFaFaManager.Manager.NotificationManager.GetNotices();
            notices.Sort(CompareNoticesNewestFirst);
            // Clearing also removes the placeholder item added by the designer.
            noticesList.Items.Clear();
            // Two passes keep the newest-first order inside both the pinned and unpinned groups.
            foreach (Notice notice in notices)
            {
                if (notice != null && notice.Top)
                {
                    AddNoticeToList(notice);
                }
            }
            foreach (Notice notice in notices)
            {
                if (notice != null && !notice.Top)
                {
                    AddNoticeToList(notice);
                }
            }
            if (noticesList.Items.Count <= 0)
            {
                ShowNotice(null);
                return;
            }
            noticesList.SelectedIndices.Clear();
            // Selecting index 0 raises SelectedIndexChanged, which displays that notice.
            noticesList.SelectedIndices.Add(0);
        }

        private void AddNoticeToList(Notice notice)
        {
            if (notice == null)
            {
                return;
            }
            ListViewItem item = new ListViewItem() { Text = notice.Title };
            item.SubItems.Add(notice.DateTime);
            item.ForeColor = notice.Color;
            foreach (ListViewItem.ListViewSubItem subItem in item.SubItems)
            {
                if (subItem != null)
                {
                    // Each subitem also gets the notice color so the date column matches the
                    // title.
                    subItem.ForeColor = notice.Color;
                }
            }
            item.ImageIndex = 0;
            // The selection handler reads the notice back from Tag.
            item.Tag = notice;
            noticesList.Items.Add(item);
        }

        private void upDateBut_Click(object sender, EventArgs e)
        {
            // The list does not change here; it is rebuilt when the manager raises
            // OnNotificationUpdate.
            AliFaFaManager.Manager.NotificationManager.UpdateNotificationImmediately();
        }

        private void ShowNotice(Notice notice)
        {
            subjectLab.Text = notice == null ? "" : notice.Title;
            dateLab.Text = notice == null ? "" : notice.DateTime;
            // Clearing first means a missing file leaves an empty body rather than the previous
            // notice's text.
            richTextBox.Text = string.Empty;
            if (notice == null)
            {
                return;
            }
            string file = Path.Combine(AliFaFaPath.MessagesPath, notice.FileID);
            if (File.Exists(file))
            {
                // LoadFile with only a path reads the file as rich text format.
                richTextBox.LoadFile(file);
            }
        }

        private void noticesList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The event also fires when the selection is cleared, so the detail panes are emptied.
            if (noticesList.SelectedItems == null || noticesList.SelectedItems.Count <= 0)
            {
                ShowNotice(null);
                return;
            }
            Notice notice = noticesList.SelectedItems[0].Tag as Notice;
            ShowNotice(notice);
        }

        private void MessengerForm_Load(object sender, EventArgs e)
        {
            InitUI();
        }

        private void exitBut_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
