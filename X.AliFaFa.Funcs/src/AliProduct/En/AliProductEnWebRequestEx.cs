/*
 * Enumerates products through the application's shared embedded browser instead of plain web
 * requests, posting to fixed management pages: first every page of the product tab, then every
 * page of the selling tab. One VistaEnProductListHelper travels as the request tag and carries the
 * tab, page number and item counts between steps. When a page finishes loading,
 * process_OnWebProcessFinished takes the inner HTML of the list element, parses its rows, raises
 * the item and progress events and queues VistaProductNextPage on the thread pool. That method
 * looks in the loaded document for a link to the next page and then loads it, switches to the
 * selling tab or reports completion.
 */
using System;
using System.Text.RegularExpressions;
using log4net;
using System.Collections.Generic;
using System.Windows.Forms;
using X.AliFaFa.Data.AliProduct;
using Ali.Common.Net;
using Ali.Common.Net.MsBrowser;
using Ali.Common.Net.WebBrowser;
using csExWB;
using System.Threading;

namespace X.AliFaFa.Funcs.AliProduct.En
{
    using WebBrowser = System.Windows.Forms.WebBrowser;
    /// <summary>
    /// 用于VIP站产品列表,与供应商任辅类
    /// </summary>
    public class VistaEnProductListHelper
    {
        /// <summary>
        /// 枚举当前页面索引
        /// </summary>
        public int CurrentPage;
        /// <summary>
        /// 产品类型
        /// </summary>
        public EnumEnAliInfoType InfoType;
        /// <summary>
        /// 产品标签页中共得到的产品数
        /// 访问 www.vip.alibab.com时无效
        /// </summary>
        public int ProductCount;
        /// <summary>
        /// 供应里表标签页中共得到的产品数
        /// 访问 www.vip.alibab.com是无效
        /// </summary>
        public int SellingCount;
    }
    /// <summary>
    /// 用于使用固定的URl枚举商品，使用 sh.vip.alibab.com作用地址
    /// </summary>
    public class AliProductEnWebRequestEx : EnumAliProducts
    {
        private readonly ILog Log = LogManager.GetLogger(typeof(AliProductEnWebRequestEx));
        public AliProductEnWebRequestEx()
        {
        }

        /// <summary>
        /// Product rows: the link must begin with the fixed product-detail address and ends at the
        /// next quote. The image source runs up to a question mark or quote and must end in a
        /// three-letter extension built from those character classes, such as jpg or gif. Title is
        /// the text of the next anchor up to its first closing tag.
        /// </summary>
        private static readonly Regex ProductInfoRegexObj =
            new Regex(@"(?<Url>http://sh.vip.alibaba.com/product/product_detail.*?)['""].*?src=['""](?<ImgUrl>.*?\.[jg][pi][gf])[?'""].*?<a.*?>(?<Title>.*?)</", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        /// <summary>
        /// Reads an item count from a fixed label followed by a number in parentheses. Without a
        /// match, the count for that tab is 0.
        /// </summary>
        private static readonly Regex ProductItemCountRegexObj = new Regex("审核已通过.*?\\((?<ItemCount>\\d+)\\)", RegexOptions.IgnoreCase);
        /// <summary>
        /// Splits the list into table rows that contain a checkbox, so each row is parsed on its
        /// own and a pattern cannot run into the next row. Singleline lets a row span line breaks.
        /// </summary>
        private static readonly Regex ProductTrRegexObj =
            new Regex(@"<tr.*?checkbox.*?</tr", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        /// <summary>
        /// Selling rows: the thumbnail, then the anchor text as Title, then ID, which is the first
        /// run of digits after the next href's opening quote. For example, a link value view?id=42
        /// gives 42.
        /// </summary>
        private static readonly Regex SellingInfoRegexObj =
            new Regex(@"checkbox.*?src=['""](?<ImgUrl>.*?)[?'""].*?<a.*?>(?<Title>.*?)</.*?href=[""'].*?(?<ID>\d+)", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private bool IsStop;
        /// <summary>
        /// 停止枚举产品
        /// </summary>
        public override void Stop()
        {
            // Unlike AliProductsWebRequest, this raises the Error-state event at once. A page
            // still loading finishes, but its handler and VistaProductNextPage return early on the
            // flag, so no further page is requested.
            IsStop = true;
            string message = "用户手工停止枚举产品";
            Log.Error(message);
            AliProductListEventArgs e = new AliProductListEventArgs();
            e.Error = new Exception(message);
            e.State = AliProductListState.Error;
            EnumAliProductsListFinished(e);
        }

        /// <summary>
        /// 开始枚举商品
        /// </summary>
        /// <param name="aliName">阿站阿里名</param>
        /// <param name="internationEdtion">true 表示国际站</param>
        /// <remarks>aliName 为国内站时，如果在配置文件发设置了 InnerName 键，则使用InnerName指定对象名</remarks>
        public override void BeginEnumProducts(string aliName, bool internationEdtion)
        {
            // Every run starts at page 1 of the product tab; 133 is only the initial list
            // capacity.
            VistaEnProductListHelper info = new VistaEnProductListHelper()
                                                    {
                                                        CurrentPage = 1,
                                                        InfoType = EnumEnAliInfoType.Product
                                                    };
            ProductInfos = new List<AliProductInfo>(133);
            GotoProductPage(info);
        }

        private static void ParseProductList(string contexts, ICollection<AliProductInfo> productInfos, EnumEnAliInfoType type)
        {
            Regex regex = type == EnumEnAliInfoType.Product ? ProductInfoRegexObj : SellingInfoRegexObj;
            for (Match m = ProductTrRegexObj.Match(contexts); m.Success; m = m.NextMatch())
            {
                Match infoMatch = regex.Match(m.Value);
                if (!infoMatch.Success) continue;
                // Selling items get a detail URL built from the captured ID; product items keep
                // the captured link as it is.
                string url = type == EnumEnAliInfoType.Selling
                                  ? string.Format("http://sh.vip.alibaba.com/product/selloffer/scrm/view_sell_offer_detail.htm?sellOfferId={0}", infoMatch.Groups["ID"].Value)
                                  : infoMatch.Groups["Url"].Value;

                AliProductInfo info = new AliProductInfo()
                                          {
                                              Title = infoMatch.Groups["Title"].Value.Trim(),
                                              ThumbnailUrl = infoMatch.Groups["ImgUrl"].Value.Trim(),
                                              Url =
                           url
                                          };
                productInfos.Add(info);
            }
        }

        /// <summary>
        /// 访问下一页
        /// </summary>
        protected void GotoProductPage(VistaEnProductListHelper helper)
        {
            if (IsStop)
                return;
            int page = helper.CurrentPage;
            string targetUrl = string.Empty;
            byte[] postData = null;
            // The page number goes into the form post body, not the URL. An InfoType other than
            // the two handled leaves the URL empty and the post data null.
            switch (helper.InfoType)
            {
                case EnumEnAliInfoType.Product:
                    targetUrl = "http://sh.vip.alibaba.com/product/scrm_manage_products_approved.htm";
                    postData = WebProcess.BuildeDefaultPostData(string.Format("refreshRepositoryType1=&refreshGroupId1=&refreshStatus1=&refreshMemberId1=&page={0}", page));
                    break;
                case EnumEnAliInfoType.Selling:
                    targetUrl = "http://sh.vip.alibaba.com/product/selloffer/scrm/view_offer_list.htm";
                    postData = WebProcess.BuildeDefaultPostData(string.Format("page={0}", page));
                    break;
            }

            // The main browser is shared with the rest of the application. UsedMSBrowser decides
            // whether it is driven as a Windows Forms WebBrowser or as a csExWB control.
            object brower = AliFaFaManager.Manager.BrowserManager.MainBrowser();

            if (AliFaFaManager.UsedMSBrowser)
            {
                // The browser is detached in the finished handler, which reads the document from
                // the browser that DeteachBrowser returns. The handler is subscribed before the
                // load starts, and a failure to start detaches the browser as below.
                MSBrowserProcess process = new MSBrowserProcess();
                try
                {
                    process.Attach(brower as WebBrowser);
                    process.OnWebProcessFinished += process_OnWebProcessFinished;
                    process.BeginProcess(targetUrl, postData, helper);
                }
                catch
                {
                    process.DeteachBrowser();
                    throw;
                }
                return;
            }
            WebBrowserProcess exwbProcess = new WebBrowserProcess();
            try
            {
                exwbProcess.AttachBrowser(brower as cEXWB);
                exwbProcess.OnWebProcessFinished += process_OnWebProcessFinished;
                exwbProcess.BeginProcess(targetUrl, postData, helper);
            }
            catch
            {
                // If attaching, subscribing or starting fails, the browser is detached again
                // before the exception reaches the caller.
                exwbProcess.DeteachBrowser();
                throw;
            }
        }

        /// <summary>
        /// 翻动产品页
        /// </summary>
        /// <param name="state"></param>
        protected void VistaProductNextPage(object state)
        {
            if (IsStop)
                return;
            try
            {
                // Runs on a thread pool thread, queued by the finished handler with the helper as
                // state.
                VistaEnProductListHelper info = state as VistaEnProductListHelper;
                if (info == null)
                    throw new ApplicationException("web 访问类型错误"); 
                // The page number is advanced before the check. For example, after page 2 has
                // loaded, CurrentPage becomes 3, and the document must then contain gotoPage(3),
                // compared case-insensitively.
                info.CurrentPage++;
                string htmlText;
                object brower = AliFaFaManager.Manager.BrowserManager.MainBrowser();
                if (brower is WebBrowser)
                {
                    WebBrowser webBrowser = brower as WebBrowser;
                    htmlText = MSBrowserProcess.GetDocumentText(webBrowser);
                }
                else
                {
                    cEXWB web_Brower = brower as cEXWB;
                    if (web_Brower == null)
                        throw new ApplicationException("无法获取有效的浏览器控件");
                    htmlText = web_Brower.DocumentSource;
                }

                string gotoFlag = string.Format("gotoPage({0})", info.CurrentPage);
                if (htmlText.IndexOf(gotoFlag, StringComparison.OrdinalIgnoreCase) == -1)
                {
                    // With no next-page link, the selling tab ends the whole run with a Finished
                    // event. The product tab instead switches to page 1 of the selling tab, which
                    // is loaded without checking whether it has items.
                    if (info.InfoType == EnumEnAliInfoType.Selling)
                    {
                        AliProductListEventArgs evetArg =
                            new AliProductListEventArgs()
                                {State = AliProductListState.Finished, Message = "产品枚举完成"};
                        EnumAliProductsListFinished(evetArg);
                        return;
                    }
                    else
                    {
                        info.CurrentPage = 1;
                        info.InfoType = EnumEnAliInfoType.Selling;
                    }

                }
                GotoProductPage(info);
            }
            catch (Exception ex)
            {
                // Any failure here, including one thrown while starting the next load, ends the
                // run with an Error event that wraps the cause.
                string message = "枚举商品时，翻页失败";
                Log.Error(message, ex);

                AliProductListEventArgs evetArg = new AliProductListEventArgs()
                                                      {
                                                          State = AliProductListState.Error,
                                                          Error = new ApplicationException(message, ex)
                                                      };
                EnumAliProductsListFinished(evetArg);
            }
        }

        private void process_OnWebProcessFinished(object sender, WebProcessEventArgs e)
        {
            if (IsStop)
                return;
            AliProductListEventArgs evetArg = new AliProductListEventArgs();
            try
            {
                // A load error is rethrown into the catch below so it is reported like any other
                // failure.
                if (e.Error != null)
                    throw e.Error;
                VistaEnProductListHelper info = e.Tag as VistaEnProductListHelper;
                if (info == null)
                    throw new ApplicationException("web 访问类型错误"); 

                EnumEnAliInfoType type = info.InfoType;
                string divName;
                // Only the element with this id is parsed: productsList for the product tab,
                // offerList for the selling tab.
                switch (type)
                {
                    case EnumEnAliInfoType.Product:
                        divName = "productsList";
                        break;
                    case EnumEnAliInfoType.Selling:
                        divName = "offerList";
                        break;
                    default:
                        throw new ApplicationException("未知的商品类型");
                }

                string html;
                if (sender is MSBrowserProcess)
                {
                    if (e.Error != null)
                        throw e.Error;
                    MSBrowserProcess msProces = sender as MSBrowserProcess;
                    WebBrowser brower = msProces.DeteachBrowser();
                    if (brower == null)
                        throw new ApplicationException("无效的浏览器对象");
                    if (brower.Document == null)
                        throw new ApplicationException("无效的浏览器文档对象");
                    HtmlElement tagElemnt = brower.Document.GetElementById(divName);
                    if (tagElemnt == null)
                        throw new ApplicationException("没有找到商品列表");
                    html = tagElemnt.InnerHtml;
                }
                else
                {
                    WebBrowserProcess brower = sender as WebBrowserProcess;
                    if (brower == null)
                        throw new ApplicationException("web 访问器类型错误");
                    IfacesEnumsStructsClasses.IHTMLElement tagElemnt = brower.Browser.GetElementByID(true, divName);
                    if (tagElemnt == null)
                        throw new ApplicationException("没有找到商品列表"); 
                    html = tagElemnt.innerHTML;
                }

                int itemCount = 0;
                Match itemCountMatch = ProductItemCountRegexObj.Match(html);
                if (itemCountMatch.Success)
                {
                    // The count is stored on the helper for the current tab, so the progress total
                    // below sums the counts seen for both tabs.
                    itemCount = int.Parse(itemCountMatch.Groups["ItemCount"].Value);
                }
                switch (type)
                {
                    case EnumEnAliInfoType.Product:
                        info.ProductCount = itemCount;
                        break;
                    case EnumEnAliInfoType.Selling:
                        info.SellingCount = itemCount;
                        break;
                }
                List<AliProductInfo> productInfoes = new List<AliProductInfo>();
                ParseProductList(html, productInfoes, type);
                EnumSomeAliProducts(productInfoes);
                ProductInfos.AddRange(productInfoes);
                // PageCount here holds the item total summed over both tabs. CurrnetPage holds the
                // accumulated item count, the same value as CurrentProduct.
                evetArg.PageCount = info.ProductCount + info.SellingCount;
                evetArg.CurrnetPage = ProductInfos.Count;
                evetArg.CurrentProduct = ProductInfos.Count;
                evetArg.State = AliProductListState.ProductListPage;
                evetArg.Message = string.Format("正在获取{0} 当前{1} 共{2}", type == EnumEnAliInfoType.Product ? "产品信息" : "供应信息", ProductInfos.Count, evetArg.PageCount);
                EnumAliProductsListFinished(evetArg);

                // The next step runs on the thread pool rather than inside this completion
                // callback, and the same helper goes with it.
                ThreadPool.QueueUserWorkItem(VistaProductNextPage, e.Tag);
            }
            catch (Exception ex)
            {
                // The event carries only a new exception with this text; the original exception
                // goes to the log.
                string message = "访问页面发生错误，" + ex.Message;
                Log.Error(message, ex);
                evetArg.Error = new Exception(message);
                evetArg.State = AliProductListState.Error;
                EnumAliProductsListFinished(evetArg);
            }
        }
    }
}
