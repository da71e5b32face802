/*
 * Keeps a notice list that is loaded from a binary index file, refreshed from the notice server on
 * a thread-pool thread, and handed out only as copies. Init replaces the whole list with the saved
 * index, so it is meant to run before any refresh. UpdateNotification limits refreshes to one per
 * half hour. A refresh reads the XML list, downloads each new entry's content file, rewrites the
 * index, and then raises OnNotificationUpdate once for each new notice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Xml.XPath;
using log4net;
using X.AliFaFa.Data.Messenger;

namespace X.AliFaFa.Funcs.Messenger
{
    /// <summary>
    /// 通知消息管理器：从通知服务器取回通知列表与内容，索引保存在 AliFaFaPath.messagesIdxPath，
    /// 每条通知的 RTF 内容保存在 AliFaFaPath.MessagesPath 下以 FileID 命名的文件中
    /// </summary>
    public class NotificationManager
    {
        /// <summary>
        /// 通知服务器根路径
        /// </summary>
        const string NoticeUrlRoot = "http://updates.example/AliFaFa/Notice/";

        /// <summary>
        /// 自动更新的间隔
        /// </summary>
        static readonly TimeSpan UpdateSpan = new TimeSpan(0, 30, 0);

        private readonly ILog log = LogManager.GetLogger(typeof(NotificationManager));
        private readonly object locker = new object();
        /// <summary>
        /// MinValue makes the first UpdateNotification call refresh at once.
        /// </summary>
        private DateTime lastUpdateTime = DateTime.MinValue;
        private List<Notice> notices = new List<Notice>();

        /// <summary>
        /// 新通知事件Handle
        /// </summary>
        /// <param name="send">事件发送者</param>
        /// <param name="notice">新通知</param>
        public delegate void NotificationUpdateHandle(object send, Notice notice);

        /// <summary>
        /// 取回新通知时发生(在后台线程上)
        /// </summary>
        public event NotificationUpdateHandle OnNotificationUpdate;

        /// <summary>
        /// 载入本地保存的通知
        /// </summary>
        public void Init()
        {
            if (!Directory.Exists(AliFaFaPath.MessagesPath)) Directory.CreateDirectory(AliFaFaPath.MessagesPath);
            // With no index file the list stays empty, and an unreadable index is logged and
            // leaves the list unchanged.
            if (!File.Exists(AliFaFaPath.messagesIdxPath)) return;
            try
            {
                using (var fs = File.OpenRead(AliFaFaPath.messagesIdxPath))
                    notices = (List<Notice>)new BinaryFormatter().Deserialize(fs);
            }
            catch (Exception ex)
            {
                log.Error("读取通知索引失败", ex);
            }
        }

        /// <summary>
        /// 返回已保存的通知
        /// </summary>
        public List<Notice> GetNotices()
        {
            // The list is copied under the lock so callers can enumerate it while a refresh adds
            // items.
            lock (locker) return new List<Notice>(notices);
        }

        /// <summary>
        /// 定时调用：距上次更新超过间隔时在后台更新通知
        /// </summary>
        public void UpdateNotification()
        {
            if (DateTime.Now - lastUpdateTime < UpdateSpan) return;
            UpdateNotificationImmediately();
        }

        /// <summary>
        /// 立即在后台更新通知
        /// </summary>
        public void UpdateNotificationImmediately()
        {
            // The time is stamped before the work is queued, so a failed refresh also waits the
            // full interval before the next automatic try.
            lastUpdateTime = DateTime.Now;
            ThreadPool.QueueUserWorkItem(state => UpdateNotificationCore());
        }

        /// <summary>
        /// 取回通知列表，下载并保存新通知的内容，再通知订阅者
        /// </summary>
        protected void UpdateNotificationCore()
        {
            var added = new List<Notice>();
            try
            {
                XPathDocument doc;
                using (var client = new WebClient())
                using (var stream = new MemoryStream(client.DownloadData(NoticeUrlRoot + "Notices.xml")))
                    doc = new XPathDocument(stream);
                XPathNodeIterator it = doc.CreateNavigator().Select("/Notices/Notice");
                lock (locker)
                {
                    while (it.MoveNext())
                    {
                        var n = it.Current;
                        // Only the last path segment of FileID is kept, so the content lands
                        // directly in the messages folder. Entries with no FileID are skipped, and
                        // so are entries already in the list, including a repeat earlier in the
                        // same XML.
                        string fileId = Path.GetFileName(Value(n, "FileID"));
                        if (string.IsNullOrEmpty(fileId) || notices.Exists(x => x.FileID == fileId)) continue;
                        // The content is fetched before the notice is added. If the fetch throws,
                        // the remaining entries are skipped and the index is not rewritten, but
                        // notices already added stay in memory and are still raised below.
                        using (var client = new WebClient())
                            client.DownloadFile(NoticeUrlRoot + fileId, Path.Combine(AliFaFaPath.MessagesPath, fileId));
                        bool top;
                        // A missing or unparsable Top value leaves the flag false.
                        bool.TryParse(Value(n, "Top"), out top);
                        var notice = new Notice
                        {
                            Title = Value(n, "Title"), DateTime = Value(n, "DateTime"), Top = top, FileID = fileId,
                            Color = Color.FromName(string.IsNullOrEmpty(Value(n, "Color")) ? "Black" : Value(n, "Color"))
                        };
                        notices.Add(notice);
                        added.Add(notice);
                    }
                    // The whole list is rewritten, and only when something new arrived.
                    if (added.Count > 0)
                        using (var fs = File.Create(AliFaFaPath.messagesIdxPath))
                            new BinaryFormatter().Serialize(fs, notices);
                }
            }
            catch (Exception ex)
            {
                log.Error("更新通知消息失败，" + ex.Message, ex);
            }
            // The event is raised after the lock is released, on the pool thread, whether or not
            // the refresh ended in an exception.
            foreach (var notice in added)
                if (OnNotificationUpdate != null) OnNotificationUpdate(this, notice);
        }

        private static string Value(XPathNavigator nav, string name)
        {
            XPathNavigator node = nav.SelectSingleNode(name);
            // Returns null when the child element is missing, otherwise its trimmed text.
            return node == null ? null : node.Value.Trim();
        }
    }
}
