/*
 * Shared reading of back-office pages. Get fetches a page with the session cookie and checks it
 * for a marker string that the expected page contains. If the marker is absent, it throws with the
 * page's note text, or with the URL when there is no note. GetNote and StripHtml extract and clean
 * that note.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using X.CommLib.Net.WebRequestHelper;

namespace X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent
{
    /// <summary>
    /// 读取“我的阿里”后台页面的公共方法
    /// </summary>
    internal static class ManagePage
    {
        /// <summary>
        /// 后台页面的提示信息，如重发结果、未登录提示
        /// </summary>
        private static readonly Regex NoteRegex = new Regex("wns_list_tab_note.*?>(?<Msg>.*?)</div>",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// 取得页面中的提示信息，没有时返回 null
        /// </summary>
        public static string GetNote(string html)
        {
            Match match = NoteRegex.Match(html);
            return match.Success ? StripHtml(match.Groups["Msg"].Value) : null;
        }

        /// <summary>
        /// 去掉 HTML 标记并解码实体
        /// </summary>
        public static string StripHtml(string html)
        {
            // Tags are removed before entities are decoded, so an encoded &lt; in the text is not
            // mistaken for the start of a tag.
            return HttpUtility.HtmlDecode(Regex.Replace(html, "<[^>]*>", string.Empty)).Trim();
        }

        /// <summary>
        /// 用会话 cookie 读取后台页面（GET，不重试），页面中没有 marker 时以页面提示（如未登录）抛出异常
        /// </summary>
        public static string Get(string url, ref string cookies, string marker)
        {
            string html = WebRequestCtrl.GetWebContent(url, null, ref cookies, 1);
            // Ordinal search, so the marker must match exactly, including case.
            if (html.IndexOf(marker, StringComparison.Ordinal) == -1)
            {
                throw new ApplicationException(GetNote(html) ?? "未能打开页面：" + url);
            }
            return html;
        }
    }
}
