/*
 * Reads the back office's list of valid offers one page at a time. GetProductInfos builds the list
 * URL and fetches it through ManagePage.Get, using the page-count block as the marker. It cuts the
 * HTML into offer rows, splits each row into class-named cells, and turns the cells into
 * ProductInfo objects. It returns the page count shown on the page, so a caller can loop over
 * pages 1 to that count, passing the same list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent
{
    /// <summary>
    /// 读取“我的阿里”后台的供应信息列表（类目、星级、价格、到期时间）
    /// </summary>
    public class ProductsManagerLite
    {
        /// <summary>
        /// Reads the number between the em tags of the "共…页" (total pages) block; unlike the row
        /// and cell patterns, it is case-sensitive.
        /// </summary>
        private static readonly Regex PageCountRegex = new Regex("<span class=\"page-count\">共<em>(?<Pages>\\d+)</em>页</span>");

        private static readonly Regex RowRegex = new Regex("<tr class=\"offer\">(?<Row>.*?)</tr>",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// A cell's class attribute names its field; GetProductInfos reads the classes id, title,
        /// price, class, star and expire.
        /// </summary>
        private static readonly Regex CellRegex = new Regex("<td class=\"(?<Name>\\w+)\">(?<Value>.*?)</td>",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// 后台列表中的一条供应信息
        /// </summary>
        public class ProductInfo
        {
            /// <summary>
            /// 信息编号
            /// </summary>
            public int Id { get; set; }

            /// <summary>
            /// 标题
            /// </summary>
            public string Title { get; set; }

            /// <summary>
            /// 价格
            /// </summary>
            public string Price { get; set; }

            /// <summary>
            /// 所属类目
            /// </summary>
            public string SubClass { get; set; }

            /// <summary>
            /// 星级
            /// </summary>
            public int Star { get; set; }

            /// <summary>
            /// 到期时间
            /// </summary>
            public DateTime OverTime { get; set; }
        }

        /// <param name="cookies">登录后的会话 cookie</param>
        public ProductsManagerLite(string cookies)
        {
            Cookies = cookies ?? string.Empty;
        }

        /// <summary>
        /// 会话 cookie，随请求更新
        /// </summary>
        public string Cookies { get; private set; }

        /// <summary>
        /// 读取后台供应信息列表的一页，追加到 productInfos 中，返回总页数；未登录等情况抛出异常
        /// </summary>
        /// <param name="page">页码，从1开始</param>
        /// <param name="pageSize">每页条数，0为网站默认</param>
        /// <param name="productInfos">读取到的信息追加到这里</param>
        public uint GetProductInfos(uint page, uint pageSize, ref List<ProductInfo> productInfos)
        {
            string url = string.Format("http://china.alibaba.com/offer/manage.htm?beginPage={0}&showType=valid", page);
            // A size of 0 leaves pageSize out of the URL, so the site uses its default.
            if (pageSize > 0)
            {
                url += "&pageSize=" + pageSize;
            }
            string cookies = Cookies;
            // The marker is the page-count block, so a page without it, such as a logged-out page,
            // throws here before any parsing.
            string html = ManagePage.Get(url, ref cookies, "class=\"page-count\"");
            Cookies = cookies;

            foreach (Match row in RowRegex.Matches(html))
            {
                // A fresh map for each row; if a class repeats within one row, the last cell's
                // value is kept.
                var cells = new Dictionary<string, string>();
                foreach (Match cell in CellRegex.Matches(row.Groups["Row"].Value))
                {
                    cells[cell.Groups["Name"].Value] = ManagePage.StripHtml(cell.Groups["Value"].Value);
                }
                // All six classes must be present and well formed. A missing cell throws
                // KeyNotFoundException, a non-numeric id or star throws FormatException, and
                // expire must be a four-digit year, two-digit month and two-digit day joined by
                // dashes. Rows added before a throwing row stay in productInfos.
                productInfos.Add(new ProductInfo
                {
                    Id = int.Parse(cells["id"]),
                    Title = cells["title"],
                    Price = cells["price"],
                    SubClass = cells["class"],
                    Star = int.Parse(cells["star"]),
                    OverTime = DateTime.ParseExact(cells["expire"], "yyyy-MM-dd", CultureInfo.InvariantCulture)
                });
            }
            // If PageCountRegex finds no full match, the group value is empty and uint.Parse
            // throws FormatException.
            return uint.Parse(PageCountRegex.Match(html).Groups["Pages"].Value);
        }
    }
}
