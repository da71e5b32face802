/*
 * Lists the offer ids on the back office's recommended-offers page. The page is fetched through
 * ManagePage.Get with the recommend-list element as the marker. Every li tag with a numeric
 * data-id is then collected in page order.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent
{
    /// <summary>
    /// 读取“我的阿里”后台的推荐产品（橱窗）
    /// </summary>
    public class RecommendManagerLite
    {
        private const string RecommendUrl = "http://china.alibaba.com/offer/recommend_offers.htm";

        private static readonly Regex OfferRegex = new Regex("<li data-id=\"(?<Id>\\d+)\">", RegexOptions.IgnoreCase);

        /// <param name="cookies">登录后的会话 cookie</param>
        public RecommendManagerLite(string cookies)
        {
            Cookies = cookies ?? string.Empty;
        }

        /// <summary>
        /// 会话 cookie，随请求更新
        /// </summary>
        public string Cookies { get; private set; }

        /// <summary>
        /// 返回推荐产品的信息编号；未登录等情况抛出异常
        /// </summary>
        public List<int> GetRecommandProductOffices()
        {
            // A local copy is needed because a property cannot be passed by ref; the updated value
            // is written back after the request.
            string cookies = Cookies;
            string html = ManagePage.Get(RecommendUrl, ref cookies, "id=\"recommend-list\"");
            Cookies = cookies;
            var ids = new List<int>();
            foreach (Match match in OfferRegex.Matches(html))
            {
                // The pattern accepts only digits, but an id above int.MaxValue still makes
                // int.Parse throw OverflowException.
                ids.Add(int.Parse(match.Groups["Id"].Value));
            }
            return ids;
        }
    }
}
