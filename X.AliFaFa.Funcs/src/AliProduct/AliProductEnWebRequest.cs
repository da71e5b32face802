/*
 * International product list request. It builds the page URL, requires a pager of the form Page n
 * of m for the page total, narrows the page to its main form and extracts each product's link,
 * thumbnail and title with a case-sensitive regular expression. Links are made absolute against
 * the list page URL, and the product total is always reported as -1.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using X.AliFaFa.Data.AliProduct;

namespace X.AliFaFa.Funcs.AliProduct
{
    /// <summary>
    /// 用于抓取阿里国际站供应产品
    /// </summary>
    public class AliProductEnWebRequest : AliProductWebRequest
    {
        /// <summary>
        /// 返回指定页阿里国际站商品地址
        /// </summary>
        /// <param name="aliName"></param>
        /// <returns></returns>
        public override string GetProductListUrl(string aliName, int page)
        {
            return string.Format("http://{0}.en.alibaba.com/productlist-{1}.html",  aliName, page); 
        }

        /// <summary>
        /// 解析阿里国际站产品列表
        /// </summary>
        protected override List<AliProductInfo> ParseProductInfo(WebRequestState state, string context)
        {
            // The list URL is needed as the base for CombinUrl, so a missing one fails the page
            // through OnError.
            if (state == null || string.IsNullOrEmpty(state.Url))
                throw new ApplicationException("无效的产品列表地址");

            List<AliProductInfo> aliProductInfoList = new List<AliProductInfo>(23);
            string url = state.Url;

            /*
<tr bgcolor="#FFFFFF" onmouseover="this.bgColor='#CCCCCC'" onmouseout="this.bgColor='#FFFFFF'"> 
<!--
<input type="checkbox" name="chkProductIds" value="1262968592" checked></td></tr>
-->
<td height=20 width=25 align=center class=f7h1 style='word-break:break-all;'> 
<input type="hidden" name="imgesNameList" value="A-PPMY50004, 50 PIN PCMCIA">
<input type="hidden" name="productNumberList" value="1262968592">
<input type="checkbox" name="chkProductIds" value="1262968592" >                        <input type="hidden" name="statusList" value="1">
<input type="hidden" name="offLineList" value="N">
<input type="hidden" name="onlineList" value="Y">
<input type="hidden" name="galleyEditList" value="1">
</td>
<td height=20 width=60 align=center> <a href="/product/1262968592/A-PPMY50004_50_PIN_PCMCIA.html" target="_blank"><img border="0" src="http://3.china.alibaba.com/simg/TFAAAAIAAAAzaWQ9MTI2Mjk2ODU5MgADY2hhbm5lbD1qcgAGaG9yb3NJRD0yMjcy-E4SSwFlt6CmR.jpg_50x50.jpg" width="50" height="50"></a></td>
<td height=20 width=223> <a href="/product/1262968592/A-PPMY50004_50_PIN_PCMCIA.html" target="_blank">A-PPMY50004,
  50 PIN PCMCIA</a></td>
<td height=20 width=63 align=center> 
<input type="hidden" name="priceValueList" value="6">
<input type="hidden" name="priceCurrencyList" value="USD">
</td>
<td height=20 width=76 align=center> 
<input type="hidden" name="SubmitInLastList" value="N">
</td>
<td height=20 width=158 > 
<input type="hidden" name="createTimeList" value="Nov 20, 2004 15:39">
</td>
<td height=20 width=61 > 
<input type="hidden" name="lastUpdateList" value="3 days">
<input type="hidden" name="updateTimeList" value="Dec 9, 2005 17:29">
<input type="hidden" name="nonbuyerList" value="True">
<input type="hidden" name="professionalList" value="False">
<input type="hidden" name="offLineDateList" value="9494">')">Edit/Update</a> 
  | <a href="#" onClick="editProduct('1262968592', 'True','False',false)">Fast 
  update</a> | <a href="http://service.alibaba.com/basic/service/view.htm?service=scrm_product&serviceCode=scrm_productUP&paraType=string&paraValue=USD%3Abackward&localServiceName=scrm_product" 
target="_blank">Upgrade</a> | <a href="javascript:copyIt('1262968592','0','1680','2100');">Copy</a> 
</td>
</tr>
             */

            Regex regex = new Regex("chkProductIds\" value=\"(?<Id>\\d+)\"(?:(?!chkProductIds).)*?href=\"(?<Url>[^\"]*)\"[^>]*>\\s*<img[^>]*?\\ssrc=\"(?<Img>[^\"]*)\"(?:[^>]*?\\salt=\"(?<Title>[^\"]*)\")?[^>]*>(?(Title)|(?:(?!chkProductIds).)*?<a [^>]*>\\s*(?<Title>[^<]*?)\\s*</a>)", RegexOptions.Singleline); 
            // Each match starts at a chkProductIds checkbox with a numeric value and stays within
            // its row (up to the next checkbox): the first link around an <img> gives the link and
            // the image's src, whatever attributes come around it; the title is the image's alt,
            // or without one the text of the next link. Matching is case-sensitive and may span
            // lines.
            for (Match m = regex.Match(context); m.Success ; m = m.NextMatch())
            {
                string pId = m.Groups["Id"].Value;
                string productUrl = m.Groups["Url"].Value;
                string imgUrl = m.Groups["Img"].Value;
                string title = m.Groups["Title"].Value;

                // Example: a link /product/1/x.html on a list page becomes /product/1/x.html on
                // the list page's host, with the list page's scheme.
                string fullProductUrl = CombinUrl(url, productUrl);
                AliProductInfo info = new AliProductInfo();
                info.Url = fullProductUrl;
                info.Title = title;
                info.ThumbnailUrl = imgUrl;
                aliProductInfoList.Add(info);
            }
            return aliProductInfoList;
        }

        protected override void ParseProductPageCount(string webContext, out int pageCount, out int productCount)
        {
            //<span class='a21'> <SELECT name=jumpToSelect 
            productCount = -1;
            // Unlike the selling-leads parser, a missing pager throws. OnParseHtmlPage turns that
            // into a failure event, which ends the run.
            pageCount = 0;
            // \s* lets the pager words be separated by any whitespace, including none or line
            // breaks.
            Match m = Regex.Match(webContext, @"Page\s*\d+\s*of\s*(?<page>\d+)");
            if (m.Success)
            {
                // int.Parse can still throw on a number too large for int; that also ends in a
                // failure event.
                pageCount = int.Parse(m.Groups["page"].Value);
            }
            else
                throw new ApplicationException("未在商品列表中找到总页数");
        }

        /// <summary>
        /// 重载以从 webContext 中抽取出们需要的部分上下文
        /// </summary>
        protected override string GetProductListContext(string webContext)
        {
            int pos = webContext.IndexOf("<form name=\"form\" method=\"post\"");
            if (pos == -1)
                return webContext;
            int endPos = webContext.IndexOf("</form>", pos);
            if (endPos == -1)
                return webContext;
            // Same form extraction as the selling-leads request: from the form start through the
            // closing tag inclusive, or the whole page when a marker is missing.
            return webContext.Substring(pos, endPos - pos + 7);
        }
    }
}
