/*
 * Extracts a product's category name from a domestic-site product detail page, throwing
 * ApplicationException when none is found.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;

namespace Ali.Common.AliProduct
{
    /// <summary>
    /// 国内站商品详情页
    /// </summary>
    public static class AliCnProductPage
    {
        /// <summary>
        /// 类目名在“查看供应信息”之后、下一个标签之前，其后有“订阅”
        /// </summary>
        private static readonly Regex ClassNameRegex = new Regex(@"查看供应信息(?<ClassName>[^<]*)<.*?订阅",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// 从商品详情页中取出商品的类目名，找不到时抛出异常
        /// </summary>
        public static string GetClassName(string html)
        {
            // Null HTML is treated as empty, so it fails with the same "no category" exception.
            Match match = ClassNameRegex.Match(html ?? string.Empty);
            if (!match.Success)
            {
                throw new ApplicationException("页面中没有商品类目");
            }
            // HtmlDecode turns &nbsp; into U+00A0, which the Trim strips along with colons and
            // '>'/'》' separators; for example "：服装》" becomes "服装".
            string className = HttpUtility.HtmlDecode(match.Groups["ClassName"].Value)
                .Trim(' ', '\t', '\r', '\n', '\u00a0', '>', '：', ':', '》');
            if (className.Length == 0)
            {
                // Text made only of separators counts as no category.
                throw new ApplicationException("页面中没有商品类目");
            }
            return className;
        }
    }
}
