/*
 * Parses the public offer-list pages of an Alibaba China shop. GetProductPageUrl builds a page
 * address from the shop name, and GetProductsListContent can narrow the HTML to the offer-list ul.
 * ParseProductPageCount reads the page and item totals. ParseProducts turns each offer li into a
 * ProductInfo with HTML entities decoded.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;

namespace X.CommLib.AliBaBa.AliBaBaCn.AliBaBaWebSite
{
    /// <summary>
    /// 解析中文站旺铺的供应信息列表页
    /// </summary>
    public static class ProductGetterLite
    {
        private static readonly Regex PagesRegex = new Regex("<em class=\"pages\">(?<Count>\\d+)</em>");

        private static readonly Regex TotalRegex = new Regex("<em class=\"total\">(?<Count>\\d+)</em>");

        /// <summary>
        /// Matches one offer li only when its parts appear in this fixed order with no whitespace
        /// between tags; an entry laid out any other way is skipped silently.
        /// </summary>
        private static readonly Regex ProductRegex = new Regex(
            "<li class=\"offer\"><a href=\"(?<Url>[^\"]*)\">(?<Title>.*?)</a><img src=\"(?<Img>[^\"]*)\">" +
            "<span class=\"price\">(?<Price>.*?)</span><span class=\"alipay\">(?<AliPay>[YN])</span></li>",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// 列表中的一条供应信息
        /// </summary>
        public class ProductInfo
        {
            /// <summary>
            /// 标题
            /// </summary>
            public string Title { get; set; }

            /// <summary>
            /// 详情页地址
            /// </summary>
            public string Url { get; set; }

            /// <summary>
            /// 图片地址
            /// </summary>
            public string ImgUrl { get; set; }

            /// <summary>
            /// 价格
            /// </summary>
            public string Price { get; set; }

            /// <summary>
            /// 是否支持支付宝
            /// </summary>
            public bool IsAlipay { get; set; }
        }

        /// <summary>
        /// 返回旺铺供应信息列表第 page 页的地址
        /// </summary>
        public static string GetProductPageUrl(string name, int page)
        {
            return string.Format("http://{0}.cn.alibaba.com/offerlist-{1}.html", name, page);
        }

        /// <summary>
        /// 从列表页中读取总页数与商品总数，找不到时抛出异常
        /// </summary>
        public static void ParseProductPageCount(string html, out int pageCount, out int productCount)
        {
            Match pages = PagesRegex.Match(html);
            Match total = TotalRegex.Match(html);
            // Both numbers are required; if either is missing, the method throws before any out
            // value is assigned.
            if (!pages.Success || !total.Success)
            {
                throw new ApplicationException("未在商品列表中找到总页数");
            }
            pageCount = int.Parse(pages.Groups["Count"].Value);
            productCount = int.Parse(total.Groups["Count"].Value);
        }

        /// <summary>
        /// 解析列表中的供应信息
        /// </summary>
        public static ProductInfo[] ParseProducts(string html)
        {
            var infos = new List<ProductInfo>();
            // NextMatch continues from the end of the previous match, so each offer is read once
            // and in page order.
            for (Match m = ProductRegex.Match(html); m.Success; m = m.NextMatch())
            {
                // The pattern allows only Y or N for AliPay, and only Y gives true.
                infos.Add(new ProductInfo
                {
                    Url = HttpUtility.HtmlDecode(m.Groups["Url"].Value),
                    Title = HttpUtility.HtmlDecode(m.Groups["Title"].Value),
                    ImgUrl = HttpUtility.HtmlDecode(m.Groups["Img"].Value),
                    Price = HttpUtility.HtmlDecode(m.Groups["Price"].Value),
                    IsAlipay = m.Groups["AliPay"].Value == "Y"
                });
            }
            return infos.ToArray();
        }

        /// <summary>
        /// 截取页面中的供应信息列表部分，找不到时返回整个页面
        /// </summary>
        public static string GetProductsListContent(string html)
        {
            // Ordinal search, so the opening tag must appear exactly as written here.
            int pos = html.IndexOf("<ul id=\"offer-list\">", StringComparison.Ordinal);
            // The search for the closing tag starts at the opening tag, so the first </ul> after
            // it ends the section.
            int end = pos == -1 ? -1 : html.IndexOf("</ul>", pos, StringComparison.Ordinal);
            // end + 5 includes the five characters of "</ul>": with pos 10 and end 90, Substring
            // takes 85 characters, indices 10 to 94. If either tag is missing, the whole page is
            // returned.
            return end == -1 ? html : html.Substring(pos, end + 5 - pos);
        }
    }
}
