/*
 * Shared page helpers. One encodes form data as bytes in the system default code page. The other
 * reduces HTML to plain text by applying a fixed list of regular-expression replacements in order.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Ali.Common.Net
{
    /// <summary>
    /// 网页处理的公共函数
    /// </summary>
    public class WebProcess
    {
        /// <summary>
        ///     生成PostData，使用系统默认的编码
        /// </summary>
        /// <param name="data">应该是由字符串经过URL转换之后的字符串</param>
        /// <returns></returns>
        public static Byte[] BuildeDefaultPostData(String data)
        {
            // data should already be URL-encoded; GetEncoding(0) is the machine's default ANSI
            // code page, so non-ASCII characters give different bytes on differently configured
            // systems.
            return Encoding.GetEncoding(0).GetBytes(data);
        }

        /// <summary>
        /// 剥离HtMl代码,获取文本
        /// </summary>
        /// <param name="strHtml">html代码</param>
        /// <returns>文本信息</returns>
        public static String StripHTML(String strHtml)
        {
            // Both null and whitespace-only input end up as an empty string.
            if (strHtml == null)
            {
                return String.Empty;
            }

            strHtml = strHtml.Trim();
            if (String.IsNullOrEmpty(strHtml))
            {
                return strHtml;
            }

            // 依次替换：脚本、标签、换行后的空白，再解码常见的实体；两数组按下标一一对应。
            String[] aryRegex =
                {
                    @"<script[^>]*?>.*?</script>",
                    @"<.*?>",
                    @"([\r\n])[\s]+",
                    @"&(quot|#34);",
                    @"&(amp|#38);",
                    @"&(lt|#60);",
                    @"&(gt|#62);",
                    @"&(nbsp|#160);",
                    @"&(iexcl|#161);",
                    @"&(cent|#162);",
                    @"&(pound|#163);",
                    @"&(copy|#169);",
                    @"&#(\d+);",
                    @"-->",
                    @"<!--.*\n"
                };

            // Index 12 has an empty replacement, so any numeric entity not decoded earlier, such
            // as &#100;, is deleted.
            String[] aryReplace =
                {
                    "",
                    "",
                    "",

                    "\"",
                    "&",
                    "<",
                    ">",
                    " ",
                    "\xa1",
                    "\xa2",
                    "\xa3", //£
                    "\xa9",
                    "",
                    "\r\n",
                    ""
                };

            var strOutput = strHtml;
            // Order matters. &amp; is decoded after &quot; but before &lt;, so "&amp;lt;" becomes
            // "&lt;" and then "<". Pattern 2 removes a line break together with the whitespace
            // after it, so "a\r\n  b" becomes "ab".
            for (var i = 0; i < aryRegex.Length; i++)
            {
                // Only IgnoreCase is set; without Singleline '.' does not cross a line break, so a
                // script block or tag is removed only when it lies within one line.
                var regex = new Regex(aryRegex[i], RegexOptions.IgnoreCase);
                strOutput = regex.Replace(strOutput, aryReplace[i]);
            }

            return strOutput.Trim();
        }
    }
}
