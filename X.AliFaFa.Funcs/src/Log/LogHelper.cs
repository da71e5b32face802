/*
 * Writes the HTML of a failed web page to a file under the log folder and returns the file's name
 * stem, which an AliWebException can carry so that a logged error points to the saved page.
 */
using System;
using System.IO;
using System.Text;

namespace X.AliFaFa.Funcs.Log
{
    /// <summary>
    /// 日志帮助类：保存出错时的网页源码，供查错
    /// </summary>
    public static class LogHelper
    {
        /// <summary>
        /// 网页源码保存目录
        /// </summary>
        public static string WebLogPath
        {
            get { return Path.Combine(AliFaFaPath.LogPath, "Web"); }
        }

        /// <summary>
        /// 把网页源码保存到 Log\Web\扩展代码.htm，返回扩展代码；保存失败时返回 null
        /// </summary>
        public static string SaveWebSourceFile(string html)
        {
            try
            {
                if (!Directory.Exists(WebLogPath)) Directory.CreateDirectory(WebLogPath);
                // The name stem is the local time as fourteen digits, a dash, and the first eight
                // hex digits of a new GUID, so two saves in the same second still get different
                // files.
                string id = DateTime.Now.ToString("yyyyMMddHHmmss") + "-" + Guid.NewGuid().ToString("N").Substring(0, 8);
                File.WriteAllText(Path.Combine(WebLogPath, id + ".htm"), html ?? string.Empty, Encoding.UTF8);
                return id;
            }
            catch (Exception ex)
            {
                // Any failure here is only logged, so callers can receive null and then build an
                // exception whose WebLogID is null.
                log4net.LogManager.GetLogger(typeof(LogHelper)).Error("保存网页源码失败", ex);
                return null;
            }
        }
    }

    /// <summary>
    /// 带有网页源码记录(扩展代码)的阿里巴巴网页异常
    /// </summary>
    [Serializable]
    public class AliWebException : ApplicationException
    {
        public AliWebException(string message) : base(message)
        {
        }

        public AliWebException(string message, Exception inner, string webLogId) : base(message, inner)
        {
            WebLogID = webLogId;
        }

        /// <summary>
        /// 保存的网页源码的扩展代码
        /// </summary>
        public string WebLogID { get; set; }
    }
}
