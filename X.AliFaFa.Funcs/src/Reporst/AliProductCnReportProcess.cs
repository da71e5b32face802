/*
 * Reposts a product through the main browser, one product at a time across all instances.
 * BeginingReposte takes a static lock flag, checks that the product exists, binds a new
 * AliProductCnBrowserProcess to the main browser and starts it. The flag is released when that
 * process reports it has finished, or at once if setup throws.
 */
using System;
using X.AliFaFa.Data.AliProduct;
using System.Threading;

namespace X.AliFaFa.Funcs.Reporst
{
    /// <summary>
    /// 阿里产品重发处理类
    /// </summary>
    public class AliProductCnReportProcess : AliProductRepostProcess
    {
        /// <summary>
        /// Shared by all instances. It is set by Lock and cleared only by UnLock, which runs when
        /// the browser process raises OnRepostFinished or when setup fails.
        /// </summary>
        protected static bool IsLock;


        protected override void BeginingReposte(int id)
        {
            try
            {
                Lock();

                AliProductInfo product = AliFaFaManager.Manager.ProductManager.GetAliProductInfo(id);
                if (product == null)
                {
                    throw new ApplicationException("未知的产品id：" + id);
                }

                //获得主浏览器
                var wb = AliFaFaManager.Manager.BrowserManager.MainBrowser() as csExWB.cEXWB;
                // If the main browser is not a cEXWB, wb is null and the Browser setter throws,
                // which releases the lock in the catch below.
                var process = new AliProductCnBrowserProcess
                {
                    Browser = wb
                };

                process.OnRepostFinished += process_OnRepostFinished;
                process.BeginReporstProduct(id);
            }
            catch
            {
                UnLock();
                throw;
            }
        }

        protected static object ProcessLock = new object();

        /// <summary>
        /// Polls every 30 ms until the flag is clear and then sets it, blocking the caller until
        /// the previous repost has finished.
        /// </summary>
        protected static void Lock()
        {
            while (true)
            {
                lock (ProcessLock)
                {
                    if (IsLock)
                    {
                        Thread.Sleep(30);
                    }
                    else
                    {
                        IsLock = true;
                        break;
                    }
                }
            }
        }

        protected static void UnLock()
        {
            lock (ProcessLock)
            {
                IsLock = false;
            }
        }

        /// <summary>
        /// Fills in the timing and id from this instance before forwarding the event, then releases
        /// the lock so the next repost can start.
        /// </summary>
        void process_OnRepostFinished(object sender, RepostProcessEventArgs e)
        {
            e.BeginTime = BeginTime;
            e.EndTime = DateTime.Now;
            e.ID = ProductId;
            OnRepostFinishedMethod(e);
            UnLock();
        }
    }
}
