/*
 * Runs English-site refreshes one at a time. BeginingReposte only appends the instance to a static
 * queue. A single background thread, started by the static constructor, takes the head item
 * whenever it can acquire the static IsLock flag. Reposte looks up the product, picks a poster by
 * product type and by whether the standard WinForms browser is in use, and starts it. The flag
 * stays set until the poster raises OnRepostFinished, whose handler releases it; an unknown id or a
 * poster that fails to start is reported through that handler too.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using X.CommLib.AliBaBa;
using X.AliFaFa.Funcs.WebRequestBase;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Data;
using X.AliFaFa.Funcs.WebBrowser;

namespace X.AliFaFa.Funcs.Reporst.AliFaFaEn
{
    public class AliProductEnRepostProcess : AliProductRepostProcess
    {
        #region Fields

        /// <summary>
        /// Started once in the static constructor as a background thread; its loop has no exit
        /// condition, so it ends with the process.
        /// </summary>
        private static readonly Thread ReposteThread;
        private static readonly List<AliProductEnRepostProcess> ThreadQueue;
        /// <summary>
        /// True while a refresh is in flight; it is only read and written under ProcessLock.
        /// </summary>
        protected static bool IsLock;
        protected static object ProcessLock;

        #endregion

        #region Statics Methods

        static AliProductEnRepostProcess()
        {
            ReposteThread = new Thread(ReposteThreadPool) { IsBackground = true };
            ThreadQueue = new List<AliProductEnRepostProcess>(30);
            ProcessLock = new object();
            ReposteThread.Start();
        }

        /// <summary>
        /// Non-blocking acquire: sets IsLock and returns true only if it was clear.
        /// </summary>
        protected static bool TryLock()
        {
            lock (ProcessLock)
            {
                if (IsLock == true)
                {
                    return false;
                }
                IsLock = true;
                return true;
            }
        }

        /// <summary>
        /// Blocking form of TryLock: retries every 30 ms until IsLock is clear, then sets it.
        /// </summary>
        protected static void Lock()
        {
            while (true)
            {
                lock (ProcessLock)
                {
                    if (IsLock == true)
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

        /// <summary>
        /// Clears the flag; it is called from process_OnRepostFinished, which Reposte's failure
        /// path also goes through.
        /// </summary>
        protected static void UnLock()
        {
            lock (ProcessLock)
            {
                IsLock = false;
            }
        }

        /// <summary>
        /// Polls every 30 ms. An item is removed only after TryLock succeeds, so queued refreshes
        /// wait while one is in flight. Reposte runs while ThreadQueue is locked, so
        /// BeginingReposte calls on other threads block until it returns.
        /// </summary>
        private static void ReposteThreadPool(object param)
        {
            while (true)
            {
                AliProductEnRepostProcess process;
                lock (ThreadQueue)
                {
                    if (ThreadQueue.Count == 0)
                    {
                        Thread.Sleep(30);
                        continue;
                    }
                    if (TryLock() == false)
                    {
                        Thread.Sleep(30);
                        continue;
                    }
                    // First in, first out: items run in the order BeginingReposte added them.
                    process = ThreadQueue[0];
                    ThreadQueue.RemoveAt(0);
                    process.Reposte();
                }
            }
        }
        #endregion

        #region Method

        /// <summary>
        /// ProductEn products go to the product posters and every other type goes to the selling
        /// posters; UsedMSBrowser picks the WinForms-browser poster over the csExWB one. This
        /// method only starts the work; UnLock normally runs later from process_OnRepostFinished.
        /// A failure here, an unknown id included, is reported through the same handler.
        /// </summary>
        protected void Reposte()
        {
            int prodId = ProductId;
            try
            {
                AliProductInfo aliProduct = AliFaFaManager.Manager.ProductManager.GetAliProductInfo(prodId);
                if (aliProduct == null)
                {
                    throw new ApplicationException("未知的产品id：" + prodId);
                }
                AliProductType type = aliProduct.GetProductType();
                if (type == AliProductType.Product)
                {
                    if (AliFaFaManager.UsedMSBrowser == true)
                    {
                        var reporster
                            = new MsBrowserEn.AliProductEnPoster();
                        reporster.OnRepostFinished += process_OnRepostFinished;
                        reporster.BeginReporstProduct(prodId);
                    }
                    else
                    {
                        var reporster
                            = new AliProductEnBrowserProcess()
                            {
                                Browser = AliFaFaManager.Manager.BrowserManager.MainBrowser() as csExWB.cEXWB,
                            };
                        reporster.OnRepostFinished += process_OnRepostFinished;
                        reporster.BeginReporstProduct(prodId);
                    }
                }
                else
                {
                    if (AliFaFaManager.UsedMSBrowser == true)
                    {
                        var reporster
                            = new MsBrowserEn.AliSellingEnPoster();
                        reporster.OnRepostFinished += process_OnRepostFinished;
                        reporster.BeginReporstProduct(prodId);
                    }
                    else
                    {
                        var reporster
                            = new AliSellingEnBrowserProcess()
                            {
                                Browser = AliFaFaManager.Manager.BrowserManager.MainBrowser() as csExWB.cEXWB,
                            };
                        reporster.OnRepostFinished += process_OnRepostFinished;
                        reporster.BeginReporstProduct(prodId);
                    }
                }
            }
            catch (Exception err)
            {
                // An unknown id or a poster that fails to start is reported as a failed refresh,
                // which also releases the flag; nothing is thrown on the worker thread.
                process_OnRepostFinished(this, new RepostProcessEventArgs { Error = err, Message = "重发商品信息" + prodId + "时发生了错误，" + err.Message });
            }
        }

        #endregion

        #region Override Methods

        /// <summary>
        /// Only queues this instance; the id argument is not used, because Reposte reads ProductId
        /// instead.
        /// </summary>
        protected override void BeginingReposte(int id)
        {
            lock (ThreadQueue)
            {
                ThreadQueue.Add(this);
            }
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Replaces the poster's timing and id with this instance's BeginTime, the current time and
        /// ProductId, forwards the result, and only then releases the flag so the next queued
        /// refresh can start.
        /// </summary>
        private void process_OnRepostFinished(object sender, RepostProcessEventArgs e)
        {
            e.BeginTime = BeginTime;
            e.EndTime = DateTime.Now;
            e.ID = ProductId;
            OnRepostFinishedMethod(e);
            UnLock();
        }
        #endregion

    }
}
