/*
 * Hands each URL to the Windows shell through Process.Start, which opens it with the registered
 * handler. Failures are logged and shown in a warning box instead of thrown, so OpenUrls carries
 * on after a bad entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using log4net;

namespace X.AliFaFa.UI.Miscellaneous
{
    /// <summary>
    ///     用系统的默认浏览器打开网址
    /// </summary>
    public static class OpenUrlFuncs
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(OpenUrlFuncs));

        public static void OpenUrl(string url)
        {
            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                Log.Error("打开网址失败：" + url, ex);
                // {0} is the newline, so the box shows the heading, the URL and the exception text
                // on three lines.
                MessageBox.Show(string.Format("打开网址失败。{0}{1}{0}{2}", Environment.NewLine, url, ex.Message),
                                "打开网址", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public static void OpenUrls(List<string> urls)
        {
            foreach (var url in urls)
            {
                OpenUrl(url);
            }
        }
    }
}
