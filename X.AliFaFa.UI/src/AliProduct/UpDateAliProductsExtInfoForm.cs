/*
 * Logs into the seller account on a BackgroundWorker, pages through all product listings, fetches
 * recommended offers and hands both to the shared product manager to store. The start button
 * toggles between starting and cancelling the worker. DoWork relabels the button to abort, and
 * RunWorkerCompleted restores it and reports cancel, error or success. Status text always goes
 * through SetStateMessage, which marshals to the UI thread, and each fetched page moves the
 * progress bar.
 */
using System;
using System.Collections.Generic;
using DevComponents.DotNetBar;
using X.AliFaFa.Funcs;
using System.Windows.Forms;
using log4net;
using X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent;
using System.ComponentModel;

namespace X.AliFaFa.UI.AliProduct
{
    /// <summary>
    /// 更新商品扩展信息
    /// </summary>
    public partial class UpDateAliProductsExtInfoForm : Form
    {
        public UpDateAliProductsExtInfoForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prefills the account and stored password from the logged-in user; the start button hands
        /// both texts to the worker, so this must run before the worker starts.
        /// </summary>
        private void UpDateAliProductsExtInfoForm_Load(object sender, EventArgs e)
        {
            accountLabelX.Text = AliFaFaManager.Manager.LoginedUser.AliName;
            passTextBoxX.Text = AliFaFaManager.Manager.LoginedUser.AliPass;
        }

        /// <summary>
        /// 开始更新商品
        /// </summary>
        private void startButton_Click(object sender, EventArgs e)
        {
            // The button stays disabled until DoWork re-enables it on start, or RunWorkerCompleted
            // does after a cancel, so clicks cannot pile up in between.
            this.startButton.Enabled = false;
            if (this.upDateBackgroundWorker.IsBusy)
            {
                SetStateMessage("准备停止");
                this.upDateBackgroundWorker.CancelAsync();
            }
            else
            {
                SetStateMessage("准备启动");
                this.upDateBackgroundWorker.RunWorkerAsync(new string[] { accountLabelX.Text.Trim(), passTextBoxX.Text.Trim() });
            }
        }

        private void upDateBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // This handler runs on the worker thread, so the button change is posted to the UI
            // thread.
            this.startButton.BeginInvoke((MethodInvoker)delegate
            {
                this.startButton.Text = @"中止";
                this.startButton.Enabled = true;
            });

            SetStateMessage("开始更新");
            // The account and password were read on the UI thread by startButton_Click.
            string account = ((string[])e.Argument)[0];
            string pass = ((string[])e.Argument)[1];

            //用账号及密码登录到阿里巴巴
            //逻辑顺，不管成功与否，马上进行下一步
            string cookies = X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent.LoginAliBaBaLite.LoginAlibaba(account, pass, new X.CommLib.AliBaBa.Commons.UserCodes.UserInputCodeParser(null));

            SetStateMessage("登录成功");
            ProductsManagerLite productsManager = new ProductsManagerLite(cookies);
            // Pages are 1-based; pageCount starts at 1 and is replaced by the count each
            // fetch returns.
            UInt32 pageIndex = 1;
            UInt32 pageCount = 1;
            int errorCount = 0;
            //错误尝试的次数限制
            List<ProductsManagerLite.ProductInfo> productInfos = new List<ProductsManagerLite.ProductInfo>();
            #region//获取所有产品信息
            // A failed page is retried because pageIndex only advances after a success. Leaving
            // the loop through cancellation stores nothing and reports the cancel.
            while (!upDateBackgroundWorker.CancellationPending)
            {
                try
                {
                    pageCount = productsManager.GetProductInfos(pageIndex, 0, ref productInfos);
                    // Example: page 3 of 8 gives 300 / 8 = 37 percent, since integer division
                    // truncates.
                    UInt32 percent =  pageIndex * 100 / pageCount;
                    upDateBackgroundWorker.ReportProgress((int)percent);
                    SetStateMessage(string.Format(@"{0}页更新完成，共{1}页，商品信息{2}项", pageIndex, pageCount, productInfos.Count));
                    pageIndex++;
                    if (pageIndex > pageCount)
                    {
                        break;
                    }
                }
                catch (Exception ex)
                {
                    SetStateMessage("发生错误：" + ex.Message);//异常处理，记录异常，进入下一次循环
                    errorCount++;
                    // The error allowance is the larger of 5 and the page count, counted over the
                    // whole run. With 1 page, the 6th error rethrows, which ends DoWork and
                    // reaches RunWorkerCompleted as e.Error.
                    if (Math.Max((UInt32)5, pageCount) < errorCount) { throw; }
                }
            }
            if (upDateBackgroundWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            RecommendManagerLite recommendManager = new RecommendManagerLite(productsManager.Cookies);
            var recommendProducts = recommendManager.GetRecommandProductOffices();
            #endregion
            // The array holds the product list first and the recommendations second, and
            // SetProductExtInfo receives that same array.
            e.Result = new object[] { productInfos, recommendProducts };
            AliFaFaManager.Manager.ProductManager.SetProductExtInfo((object[])e.Result);
            SetStateMessage("更新结束");
        }

        private void upDateBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // BackgroundWorker raises this on the UI thread, so the bar is set directly.
            this.updateProgressBarX.Value = e.ProgressPercentage;
        }

        private void upDateBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            MethodInvoker action = delegate
            {
                this.startButton.Text = @"启动";
                this.startButton.Enabled = true;
            };

            // Marshals the button reset only when this handler is not already on the UI thread.
            if (InvokeRequired)
            {
                this.Invoke(action);
            }
            else
            {
                action();
            }

            if (e.Cancelled)
            {
                SetStateMessage("用户取消");
            }
            else if (e.Error != null)
            {
                SetStateMessage(e.Error.Message);
                ILog log = LogManager.GetLogger(typeof(UpDateAliProductsExtInfoForm));
                log.Error("更新商品扩展信息时发生错误", e.Error);
            }
            else
            {
                SetStateMessage("更新完成");
            }
        }

        /// <summary>
        /// 设置状态栏中的消息
        /// </summary>
        /// <param name="msg"></param>
        private void SetStateMessage(string msg)
        {
            // Calls from the worker thread post the text with BeginInvoke and return without
            // waiting. The messages still show in call order.
            MethodInvoker action = delegate { this.stateMsgLabelX.Text = msg; };

            if (this.stateMsgLabelX.InvokeRequired)
            {
                this.stateMsgLabelX.BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
