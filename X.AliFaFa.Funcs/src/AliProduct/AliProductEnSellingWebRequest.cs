/*
 * International selling-leads list request. It builds the page URL, reads the page total from the
 * pager text, cuts the page down to its main form and pulls each offer's link, thumbnail and title
 * out with a regular expression. The reported product total is always -1.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using X.AliFaFa.Data.AliProduct;

namespace X.AliFaFa.Funcs.AliProduct
{
    /// <summary>
    ///  用于抓取 阿里国际站产品供应词
    /// </summary>
    public class AliProductEnSellingWebRequest : AliProductWebRequest
    {
        public override string GetProductListUrl(string aliName, int page)
        {
            // Requests 32 items per page in the non-gallery list layout.
            return string.Format("http://{0}.en.alibaba.com/sellofferlist-{1}.html?perPageItem=32&isGalleryList=N", aliName, page); 
        }

        protected override void ParseProductPageCount(string webContext, out int pageCount, out int productCount)
        {
            //align=right valign=bottom class='f8c'>Page 1 of 1 , 4 Total , Go to page:</td>
            pageCount = -1;
            productCount = -1;
            // Example: the pager text Page 2 of 7 gives pageCount 7. Without a match, pageCount
            // stays -1, which ends the pass after this page.
            Match m = Regex.Match(webContext, @"Page \d+ of (?<Pages>\d+)", RegexOptions.Singleline);
            if (!m.Success)
                return;
            if (!int.TryParse(m.Groups["Pages"].Value, out pageCount))
                pageCount = -1;
        }

        protected override List<AliProductInfo> ParseProductInfo(WebRequestState state, string context)
        {
            // The list URL is required as the base for CombinUrl.
            if (state == null || string.IsNullOrEmpty(state.Url))
                throw new ApplicationException("无效的产品列表地址");

            List<AliProductInfo> aliProductInfoList = new List<AliProductInfo>(23);
            /*
             <td rowspan=2 class="f8d" valign=top width="30%"><input type="checkbox" autocomplete="off" name="chkSellOfferIds" value="13313735341024111116121214301550">1.AMS53M01 (4)
(2) </td>
             */
            for (Match m = Regex.Match(context, @"chkSellOfferIds.*?value=""(?<ID>\d+)"".*?href=""(?<Url>.*?)"".*?src=""(?<Img>.*?)"".*?Alt=""(?<Title>.*?)""", RegexOptions.Singleline | RegexOptions.IgnoreCase );
                m.Success; m = m.NextMatch())
            {
                // Each match runs lazily from one offer checkbox to the next link, image source
                // and Alt text, so rows must keep that order. Matching ignores case.
                string id = m.Groups["ID"].Value;
                string productUrl = m.Groups["Url"].Value;
                string imgUrl = m.Groups["Img"].Value;
                string title = m.Groups["Title"].Value;
                // Only the link is made absolute; the thumbnail address is kept as captured.
                string url = CombinUrl(state.Url, productUrl);
                AliProductInfo info = new AliProductInfo();
                info.Url = url;
                info.Title = title;
                info.ThumbnailUrl = imgUrl;
                aliProductInfoList.Add(info);
            }
            return aliProductInfoList;
        }

        protected override string GetProductListContext(string webContext)
        {
            int pos = webContext.IndexOf("<form name=\"form\" method=\"post\"");
            if (pos == -1)
                return webContext;
            int endPos = webContext.IndexOf("</form>", pos);
            if (endPos == -1)
                return webContext;
            // The 7 added to the length covers the closing </form> tag itself. If either marker is
            // missing, the whole page is parsed instead.
            return webContext.Substring(pos, endPos - pos + 7);
        }
    }
}
