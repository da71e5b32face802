/*
 * Drives a whole listing run by chaining single-page requests: each finished page triggers the
 * request for the next one, so only one page is in flight at a time. EnumAliProducts is the shared
 * base. It holds the accumulated ProductInfos and two events: OnAliEnumSomeProducts for each
 * page's new items, and OnAliProductsList for progress, errors and completion, told apart by
 * State. AliProductsWebRequest uses the domestic request class, or on the international site first
 * the product list and then the selling-leads list, restarting page numbering when it switches.
 * BeginEnumProducts starts a run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Data;
using X.CommLib.Miscellaneous;

namespace X.AliFaFa.Funcs.AliProduct
{
    /// <summary> 
    /// 枚举商品的WEB访问,国际站与国内站的商品页面结构不同
    /// </summary>
    public abstract class EnumAliProducts
    {
        #region 开放属性或函数
        /// <summary>
        /// 商品信息列表
        /// </summary>
        public List<AliProductInfo> ProductInfos { get; protected set; }
        /// <summary>
        /// 通知枚举商品网状态的事件定义
        /// </summary>
        private AliProductsListHandle m_OnAliProductsList;
        /// <summary>
        /// Compare-and-swap loop: the new delegate is stored only if the field is unchanged since
        /// it was read, otherwise the loop retries. The accessors of both events here work the same
        /// way.
        /// </summary>
        public event AliProductsListHandle OnAliProductsList
        {
            add
            {
                AliProductsListHandle current, updated;
                do
                {
                    current = this.m_OnAliProductsList;
                    updated = (AliProductsListHandle)System.Delegate.Combine(current, value);
                } while (current != System.Threading.Interlocked.CompareExchange<AliProductsListHandle>(ref this.m_OnAliProductsList, updated, current));
            }
            remove
            {
                AliProductsListHandle current, updated;
                do
                {
                    current = this.m_OnAliProductsList;
                    updated = (AliProductsListHandle)System.Delegate.Remove(current, value);
                } while (current != System.Threading.Interlocked.CompareExchange<AliProductsListHandle>(ref this.m_OnAliProductsList, updated, current));
            }
        }
        /// <summary>
        /// 当枚举部分商品时，生发的事件定义
        /// </summary>
        private EnumAliProductsHandle m_OnAliEnumSomeProducts;
        public event EnumAliProductsHandle OnAliEnumSomeProducts
        {
            add
            {
                EnumAliProductsHandle current, updated;
                do
                {
                    current = this.m_OnAliEnumSomeProducts;
                    updated = (EnumAliProductsHandle)System.Delegate.Combine(current, value);
                } while (current != System.Threading.Interlocked.CompareExchange<EnumAliProductsHandle>(ref this.m_OnAliEnumSomeProducts, updated, current));
            }
            remove
            {
                EnumAliProductsHandle current, updated;
                do
                {
                    current = this.m_OnAliEnumSomeProducts;
                    updated = (EnumAliProductsHandle)System.Delegate.Remove(current, value);
                } while (current != System.Threading.Interlocked.CompareExchange<EnumAliProductsHandle>(ref this.m_OnAliEnumSomeProducts, updated, current));
            }
        }
        /// <summary>
        /// 当产品枚举时，一部分产品枚举完成
        /// </summary>
        protected void EnumSomeAliProducts(List<AliProductInfo> productInfos)
        {
            if (m_OnAliEnumSomeProducts != null)
                m_OnAliEnumSomeProducts(this, productInfos); 
        }


        /// <summary>
        /// 当枚举商品网状态枚举终了时发生
        /// </summary>
        public void EnumAliProductsListFinished(AliProductListEventArgs e)
        {
            // Despite its name, this is raised for every progress step and for errors as well;
            // State on the args tells them apart.
            if (m_OnAliProductsList != null)
                m_OnAliProductsList(this, e); 
        }

        /// <summary>
        /// 开始枚举阿里站商品
        /// </summary>
        /// <param name="aliName">阿站阿里名</param>
        /// <param name="internationEdtion">true 表示国际站</param>
        /// <remarks>aliName 为国内站时，如果在配置文件发设置了 InnerName 键，则使用InnerName指定对象名</remarks>
        public abstract void BeginEnumProducts(string aliName, bool internationEdtion);
        /// <summary>
        /// 停止枚举产品
        /// </summary>
        public abstract void Stop();
        #endregion
    }

    /// <summary>
    /// 用于中国阿里站与阿里国际站枚举商品
    /// <para>以BeginEnumProducts开始枚举</para>
    /// </summary>
    public class AliProductsWebRequest : EnumAliProducts
    {
        readonly log4net.ILog log;

        #region 构造函数
        /// <summary>
        /// 使用中国阿里站与阿里国际站枚举商品
        /// </summary>
        public AliProductsWebRequest()
        {
            // The logger is named after the runtime type, so a subclass logs under its own name.
            log = log4net.LogManager.GetLogger(this.GetType());
        }
        #endregion

        #region 受保护变量
        //用户用站阿里名，国际站，卖家采购
        protected string AliName { get; set; }
        /// <summary>
        /// true 国际
        /// </summary>
        public bool IsInternationEdtion { get; protected set; }

        //用户已经请求过啦检索了吗
        bool bStop = false;
        /// <summary>
        /// 当前页
        /// </summary>
        private int currentPage = 0;
        /// <summary>
        /// 当前页列表类型总页数
        /// </summary>
        private int pageCount;
        #endregion

        #region 开始枚举商品
        /// <summary>
        /// 开始枚举阿里站商品
        /// </summary>
        /// <param name="aliName">阿站阿里名</param>
        /// <param name="internationEdtion">true 表示国际站</param>
        /// <remarks>aliName 为国内站时，如果在配置文件发设置了 InnerName 键，则使用InnerName指定对象名</remarks>
        public override void BeginEnumProducts(string aliName, bool internationEdtion)
        {
            // A non-empty InnerName in that config file replaces the passed name on every run,
            // whichever site is chosen.
            AppConfigReader config = new AppConfigReader("AliFaFa.Funcs.dll.config");
            string innerName = config.GetAppString("InnerName", "");
            if (!string.IsNullOrEmpty(innerName))
                aliName = innerName; 

            // Resets the per-run state. currentPage starts at 0 because BeginEnumProductList
            // increments it before building the URL, so the first request is for page 1.
            IsInternationEdtion = internationEdtion;
            IsSellingleads = false;
            bStop = false;
            AliName = aliName;
            currentPage = 0;
            ProductInfos = new List<AliProductInfo>(16 * 16);
            BeginEnumProductList();
        }
        /// <summary>
        /// 是否发行的信息，用于国际站解析商品与供应商品
        /// </summary>
        bool IsSellingleads;
        /// <summary>
        /// 开始枚举产品列表
        /// </summary>
        protected void BeginEnumProductList()
        {
            currentPage++;

            // Each page gets a new request object, so the file-not-found retry counter applies per
            // page. IsSellingleads matters only on the international site.
            AliProductWebRequest webRequest; 
            //选择请求对象
            if (IsInternationEdtion)
            {
                if (IsSellingleads)
                {
                    webRequest = new AliProductEnSellingWebRequest();
                }
                else
                {
                    webRequest = new AliProductEnWebRequest();
                }
            }
            else
            {
                webRequest = new AliProductCnWebRequest();
            }
            //添加回掉函数并枚举
            webRequest.OnParseProductListPage += new AliProductWebRequest.ParseProductListPageHandle(webRequest_OnParseProductListPage);
            // The handler is attached before the request starts. The empty string is the tag that
            // comes back on failures.
            string url = webRequest.GetProductListUrl(AliName, currentPage);
            webRequest.BeginGet(AliName, url, "");
        }


        /// <summary>
        /// 停止
        /// </summary>
        public override void Stop()
        {
            // Only sets a flag. The page request already started keeps running; when its result
            // arrives, the stop is reported as an Error-state event and no further page is
            // requested.
            bStop = true;
        }
        #endregion

        #region 解析商品列表
        /// <summary>
        /// 并解析商品列表
        /// </summary>
        void webRequest_OnParseProductListPage(object sender, ParseProductListPageEventArgs e)
        {
            // Checked first, so a result arriving after Stop is discarded even if it succeeded.
            if (bStop)
            {
                AliProductListEventArgs errorArgs = new AliProductListEventArgs();
                errorArgs.Error = new ApplicationException("用户手工停止");
                errorArgs.Message = "用户手工停止";
                errorArgs.State = AliProductListState.Error;
                EnumAliProductsListFinished(errorArgs);
                return;
            }
            // A failed page ends the run: no further page is requested, and the error is both
            // reported and logged.
            if (!e.Success)
            {
                AliProductListEventArgs errorArgs = new AliProductListEventArgs();
                errorArgs.Error = e.Error;
                errorArgs.Message = e.Message;
                errorArgs.State = AliProductListState.Error;
                EnumAliProductsListFinished(errorArgs);
                log.Error("解析商品列表时发生错误," + e.Message, e.Error);
                return;
            }
            // Subscribers get this page's items before they are added to the accumulated list.
            EnumSomeAliProducts(e.ProductInfos); 
            ProductInfos.AddRange(e.ProductInfos);

            AliProductListEventArgs progressArgs = new AliProductListEventArgs();
            // Example: the 3rd page of 5, with 60 items gathered so far and a reported total of
            // 100, fills the format with 3, 5, 60 and 100.
            progressArgs.Message = string.Format("{0}/{1}页解析完成,得到商品{2}个共{3}个", currentPage, e.PageCount, ProductInfos.Count, e.ProductCount);
            progressArgs.CurrentProduct = ProductInfos.Count;
            progressArgs.CurrnetPage = currentPage;
            progressArgs.PageCount = e.PageCount;
            progressArgs.State = AliProductListState.ProductListPage;
            EnumAliProductsListFinished(progressArgs);

            pageCount = e.PageCount;
            // A page total of 0, or the -1 returned when the selling-leads pager is missing, also
            // passes this test, so that pass ends after its first page.
            if (currentPage >= pageCount)
            {
                // International runs make a second pass over the selling-leads list. The flag
                // switches the request class, and currentPage restarts so the next request is for
                // page 1.
                if (IsInternationEdtion && !IsSellingleads)
                {
                    IsSellingleads = true;
                    currentPage = 0;
                    BeginEnumProductList();
                    return;
                }
                //如果是最后一页
                progressArgs.Message = "产品解析完成";
                // Reuses the last progress args, so the Finished event still carries that page's
                // counts.
                progressArgs.State = AliProductListState.Finished;
                EnumAliProductsListFinished(progressArgs);

                // The comparison uses the total reported by the last parsed page only; the
                // international lists report none (-1), so there is nothing to compare.
                if (e.ProductCount >= 0 && ProductInfos.Count != e.ProductCount)
                {
                    log.Error("商品标识总数" + e.ProductCount + "与实际获取的商品总数" + ProductInfos.Count + "不一致");
                }
            }
            else
            {
                // A page remains in this pass, so the next one is requested. The chain continues
                // from that request's result event.
                BeginEnumProductList();
            }
        }
        #endregion
    }
}
