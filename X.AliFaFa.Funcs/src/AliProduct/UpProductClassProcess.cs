/*
 * Fetches a marketplace product's detail page by numeric id and extracts its category name. It
 * does this either asynchronously through BeginUpClass, which reports through the
 * OnUpProductClassUpdated event, or synchronously through the static UpClass, which returns the
 * name and lets exceptions reach the caller. Both paths build the page address with GetUrl and
 * hand the response text to ParseClassName. In the asynchronous path the id is passed along with
 * the request and read back in the completion handler. That handler turns network or parsing
 * failures into an Error on the event arguments and logs them instead of throwing.
 */
using System;
using System.Threading;
using System.Text.RegularExpressions;
using log4net;
using X.AliFaFa.Data.AliProductDataSetTableAdapters;
using X.AliFaFa.Funcs.WebRequestBase;
using Ali.Common.AliProduct;

namespace X.AliFaFa.Funcs.AliProduct
{
    public class UpProductClassProcess
    {

        static readonly Regex ClassNameRegex = new Regex(@"查看供应信息(?<ClassName>.*)<.*?订阅",
            RegexOptions.IgnoreCase | RegexOptions.Multiline |
            RegexOptions.Singleline | RegexOptions.IgnorePatternWhitespace);

        #region 事件定义

        public delegate void UpProductClassUpdatedHandle(object sender, UpProductClassEventArgs e);

        UpProductClassUpdatedHandle upProductClassUpdated;

        /// <summary>
        /// 更新过商品种类时发生
        /// </summary>
        public event UpProductClassUpdatedHandle OnUpProductClassUpdated
        {
            // Lock-free subscribe: it combines the handler into a snapshot of the delegate and
            // swaps the result in only if the field still holds that snapshot. If another thread
            // changed the field meanwhile, CompareExchange returns the newer value and the loop
            // retries, so no concurrent subscription is lost.
            add
            {
                UpProductClassUpdatedHandle expected, current = upProductClassUpdated;
                do
                {
                    expected = current;
                    UpProductClassUpdatedHandle updated = (UpProductClassUpdatedHandle)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange<UpProductClassUpdatedHandle>(ref upProductClassUpdated, updated, expected);
                }
                while (current != expected);
            }
            // Uses the same compare-and-swap retry as add, removing the handler instead of
            // combining it.
            remove
            {
                UpProductClassUpdatedHandle expected, current = upProductClassUpdated;
                do
                {
                    expected = current;
                    UpProductClassUpdatedHandle updated = (UpProductClassUpdatedHandle)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange<UpProductClassUpdatedHandle>(ref upProductClassUpdated, updated, expected);
                }
                while (current != expected);
            }
        }
        #endregion

        readonly ILog log = LogManager.GetLogger(typeof(UpProductClassProcess));

        private static string GetUrl(int id)
        {
            return string.Format("http://detail.china.alibaba.com/buyer/offerdetail/{0}.html", id);
        }

        /// <summary>
        /// 开始更新商品类型的过程
        /// </summary>
        public void BeginUpClass(int id)
        {
            // A new request object is made per call, so several lookups can run at once, each with
            // its own handler subscription.
            WebRequestProcess process = new WebRequestProcess();
            process.OnWebRequestProcessFinished += new WebRequestProcess.WebRequestProcessFinishedHandle(process_OnWebRequestProcessFinished);
            string url = GetUrl(id);
            process.BeginProcess(url, null, id);
        }

        /// <summary>
        /// Casts e.Tag to int, the type of the id that BeginUpClass passes as BeginProcess's last
        /// argument. Subscribers are raised whether or not the lookup worked. On failure ClassName
        /// stays null and Error holds the wrapped message, so handlers must check Error first.
        /// </summary>
        void process_OnWebRequestProcessFinished(object sender, WebrequestProcessEventArgs e)
        {
            UpProductClassEventArgs args = new UpProductClassEventArgs()
            {
                ID = (int)e.Tag
            };
            if (!e.Success)
            {
                args.Error = new Exception("与服务器联系出错，" + e.Error.Message);
            }
            else
            {
                string pageText = WebRequestProcess.GetResponseString(e.Response);
                try
                {
                    args.ClassName = ParseClassName(pageText);
                }
                catch (Exception parseError)
                {
                    args.Error = new Exception("解析商品类目时出错，" + parseError.Message);
                }
            }
            if (args.Error != null) log.Error(args.Error.Message, args.Error);
            if (upProductClassUpdated != null) upProductClassUpdated(this, args);
        }

        private static string ParseClassName(string context)
        {
            return AliCnProductPage.GetClassName(context);
        }
        /// <summary>
        /// 更新商品种类,来自www.china.alibaba.com
        /// </summary>
        public static string UpClass(int id)
        {
            // Blocking variant: no event is raised, and request or parse exceptions reach the
            // caller.
            WebRequestProcess process = new WebRequestProcess();
            string url = GetUrl(id);
            using (var response = process.GetResponse(url, null))
            {
                string context = WebRequestProcess.GetResponseString(response);
                response.Close();
                return ParseClassName(context);
            }
        }
    }
}
