/*
 * Domestic-site list-page request in which every step delegates to ProductGetterLite: building the
 * page URL, reading the page and item totals, cutting out the list section and parsing its items.
 * The parsed items are then copied into AliProductInfo objects.
 */
using System.Collections.Generic;
using X.CommLib.AliBaBa.AliBaBaCn.AliBaBaWebSite;
using X.AliFaFa.Data.AliProduct;

namespace X.AliFaFa.Funcs.AliProduct
{
    /// <summary>
    /// 用于抓取阿里中国域名下的商品信息
    /// </summary>
    public class AliProductCnWebRequest : AliProductWebRequest
    {
        /// <summary>
        /// 返回指定页阿里中国站商品地址
        /// </summary>
        public override string GetProductListUrl(string aliName, int page)
        {
            return ProductGetterLite.GetProductPageUrl(aliName, page);
        }


        /// <summary>
        /// 获取商品列表前已经抓取过一次网页，重载以减小一次抓取
        /// </summary>
        /// <param name="webContext">网页内容</param>
        protected override void ParseProductPageCount(string webContext, out int pageCount, out int productCount)
        {
            ProductGetterLite.ParseProductPageCount(webContext, out pageCount, out productCount);  
        }


        /// <summary>
        /// 解析中国站产品列表
        /// </summary>
        /// <returns></returns>
        protected override List<AliProductInfo> ParseProductInfo(WebRequestState state, string context)
        {
            List<AliProductInfo> productInfos = new List<AliProductInfo>(16);
            ProductGetterLite.ProductInfo[] infos = ProductGetterLite.ParseProducts(context);
            // Title, link, image, price and payment flag are copied field for field. Unlike the
            // international parsers, the link is used as returned, without CombinUrl.
            foreach (ProductGetterLite.ProductInfo info in infos)
            {
                AliProductInfo aliInfo = new AliProductInfo();
                aliInfo.Title = info.Title;
                aliInfo.Url = info.Url;
                aliInfo.ThumbnailUrl = info.ImgUrl; 
                aliInfo.Price = info.Price;
                aliInfo.AliPay = info.IsAlipay;
                productInfos.Add(aliInfo);
            }
            return productInfos;
        }

        /// <summary>
        /// 重载以从 webContext 中抽取出们需要的部分上下文
        /// </summary>
        protected override string GetProductListContext(string webContext)
        {
            // Overrides the base default so ParseProductInfo receives only the list section.
            return ProductGetterLite.GetProductsListContent(webContext);
        }
    }
}
