using System;
using System.Text.RegularExpressions;
using X.AliFaFa.Data.Plans;

namespace X.AliFaFa.Data.AliProduct
{
    /// <summary>
    /// 阿里巴巴商品信息
    /// </summary>
    public class AliProductInfo
    {
        private int _id;

        /// <summary>
        /// 商品编号；未设置时由 Url 中的编号得出(没有数字编号为 0)
        /// </summary>
        public int ID
        {
            get
            {
                if (_id != 0) return _id;
                int id;
                return int.TryParse(ParseProductIDByUrl(Url), out id) ? id : 0;
            }
            set { _id = value; }
        }

        /// <summary>
        /// 商品编号的文本形式，没有编号时为空串
        /// </summary>
        public string ProductID
        {
            get { return ID == 0 ? string.Empty : ID.ToString(); }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 商品地址
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 缩略图地址
        /// </summary>
        public string ThumbnailUrl { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public string Price { get; set; }

        /// <summary>
        /// 包邮价格
        /// </summary>
        public string ExtPrice { get; set; }

        /// <summary>
        /// 是否支付宝交易
        /// </summary>
        public bool AliPay { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// 关键词
        /// </summary>
        public string KeyWord { get; set; }

        /// <summary>
        /// 备注(作为商品分类显示和排序)
        /// </summary>
        public string Memo { get; set; }

        /// <summary>
        /// 重发计划，没有计划时为 null
        /// </summary>
        public Plan Plan { get; set; }

        /// <summary>
        /// 扩展信息，没有时为 null
        /// </summary>
        public AliProductExtInfo ProductExtInfo { get; set; }

        /// <summary>
        /// 按地址判断商品类型：地址含 offer(中文站 offer、国际站 selling)为供应信息，其中橱窗推荐的为
        /// ReCommend；其余(国际站 product)为产品信息。
        /// </summary>
        public AliProductType GetProductType()
        {
            string url = Url ?? string.Empty;
            if (url.IndexOf("offer", StringComparison.OrdinalIgnoreCase) < 0
                && url.IndexOf("product", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return AliProductType.Product;
            }
            return ProductExtInfo != null && ProductExtInfo.ReCommand ? AliProductType.ReCommend : AliProductType.Offer;
        }

        /// <summary>
        /// 从商品地址中取出商品编号：主机名之后第一个前接 / 或 = 、后接 / . &amp; ? 或结尾的数字串。
        /// 例如 /product/1262968592/A-PPMY50004_50.html 得 1262968592，
        /// http://detail.china.alibaba.com/buyer/offerdetail/123.html 得 123，
        /// ...view_sell_offer_detail.htm?sellOfferId=77 得 77；没有时返回空串。
        /// </summary>
        public static string ParseProductIDByUrl(string url)
        {
            if (string.IsNullOrEmpty(url)) return string.Empty;
            int pos = url.IndexOf("://", StringComparison.Ordinal);
            if (pos >= 0)
            {
                pos = url.IndexOf('/', pos + 3);
                if (pos < 0) return string.Empty;
                url = url.Substring(pos);
            }
            Match m = Regex.Match(url, @"[/=](?<id>\d+)(?=[/.&?]|$)");
            return m.Success ? m.Groups["id"].Value : string.Empty;
        }
    }
}
