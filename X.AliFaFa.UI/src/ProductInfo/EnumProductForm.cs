/*
 * Runs a modal dialog that fetches the logged-in user's product list through an EnumAliProducts
 * request and saves it through ProductManager. Load picks the request type, subscribes to
 * OnAliProductsList and starts the fetch. The handler saves a finished list, builds the message
 * and passes it to ShowProgress. ShowProgress moves to the UI thread when needed and updates the
 * label, progress bar and button. Success sets DialogResult to OK, which closes the dialog; any
 * close unsubscribes and stops the request.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using log4net;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.AliProduct;
using X.AliFaFa.Funcs.AliProduct.En;

namespace X.AliFaFa.UI.ProductInfo
{
    /// <summary>
    ///     从阿里巴巴取回当前用户的商品列表并交给 AliProductManager 保存，显示进度。
    ///     国内站与国际站的列表用 AliProductsWebRequest；国际版在安全模式下经浏览器用 AliProductEnWebRequestEx。
    /// </summary>
    public partial class EnumProductForm : Form
    {
        private readonly ILog _log = LogManager.GetLogger(typeof(EnumProductForm));
        private EnumAliProducts _request;

        public EnumProductForm()
        {
            InitializeComponent();
        }

        /// <summary>
        ///     还没有保存的商品时取回商品列表
        /// </summary>
        public static void CheckAndUpdataAliProduct()
        {
            // A single saved product is enough to skip the fetch, so the list is fetched only when
            // the count is zero.
            if (AliFaFaManager.Manager.ProductManager.GetAliProductCount() > 0)
            {
                return;
            }
            UpdataAliProduct();
        }

        /// <summary>
        ///     取回商品列表
        /// </summary>
        public static void UpdataAliProduct()
        {
            // ShowDialog blocks until the dialog closes, and the using block then disposes the
            // form, which is why ShowProgress checks IsDisposed for events that arrive late.
            using (var form = new EnumProductForm())
            {
                form.ShowDialog();
            }
        }

        private void EnumProductForm_Load(object sender, EventArgs e)
        {
            // Only the international edition in safe mode uses the browser-based request; every
            // other combination uses AliProductsWebRequest.
            if (AliFaFaManager.InternationalEdition && AliFaFaManager.SafeMode)
            {
                _request = new AliProductEnWebRequestEx();
            }
            else
            {
                _request = new AliProductsWebRequest();
            }
            // The handler is attached before BeginEnumProducts, so events raised as soon as the
            // fetch starts are not missed.
            _request.OnAliProductsList += request_OnAliProductsList;
            loadingCircle.Active = true;
            SetMessage(false, "正在获取商品列表");
            _request.BeginEnumProducts(AliFaFaManager.Manager.LoginedUser.AliName, AliFaFaManager.InternationalEdition);
        }

        /// <summary>
        ///     在取商品的工作线程上到达：完成时在这里保存商品，再回到界面线程显示
        /// </summary>
        private void request_OnAliProductsList(object sender, AliProductListEventArgs e)
        {
            string message = e.Message;
            bool error = e.State == AliProductListState.Error;
            if (e.State == AliProductListState.Finished)
            {
                try
                {
                    // ProductInfos is read only in the Finished state. If saving throws, the state
                    // is shown as an error, so the dialog stays open with a red message instead of
                    // closing as OK.
                    AliFaFaManager.Manager.ProductManager.UpdateAliProducts(_request.ProductInfos);
                    message = string.Format("商品更新完成，共{0}个商品", _request.ProductInfos.Count);
                    _log.Info(message);
                }
                catch (Exception ex)
                {
                    _log.Error("保存商品信息失败", ex);
                    message = "保存商品信息失败，" + ex.Message;
                    error = true;
                }
            }
            else if (error)
            {
                _log.Error("获取商品列表失败，" + message, e.Error);
                message = "获取商品列表失败，" + message;
            }
            ShowProgress(e.State, error, message, e.CurrnetPage, e.PageCount);
        }

        private delegate void ShowProgressHandle(AliProductListState state, bool error, string message, int page, int pageCount);

        private void ShowProgress(AliProductListState state, bool error, string message, int page, int pageCount)
        {
            if (IsDisposed)
            {
                return;
            }
            if (InvokeRequired)
            {
                // BeginInvoke does not make the calling thread wait. The queued call re-enters
                // ShowProgress on the UI thread, where InvokeRequired is false.
                BeginInvoke(new ShowProgressHandle(ShowProgress), state, error, message, page, pageCount);
                return;
            }
            SetMessage(error, message);
            // A pageCount of zero leaves the bar unchanged. Value is clamped, so page 5 of 4 shows
            // 4 instead of throwing.
            if (pageCount > 0)
            {
                progressBarX.Maximum = pageCount;
                progressBarX.Value = Math.Min(page, pageCount);
            }
            // The button keeps its DialogResult of Cancel, so closing it after an error reports
            // Cancel to the caller.
            if (error || state == AliProductListState.Finished)
            {
                loadingCircle.Active = false;
                loadingCircle.Visible = false;
                cancelButX.Text = "关闭";
            }
            if (!error && state == AliProductListState.Finished)
            {
                DialogResult = DialogResult.OK;
            }
        }

        private void SetMessage(bool isError, string msg)
        {
            messageLab.Text = msg;
            messageLab.ForeColor = isError ? Color.Red : Color.FromKnownColor(KnownColor.ControlText);
        }

        private void EnumProductForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Unsubscribing before Stop keeps any final callback from reaching a form that is
            // closing.
            _request.OnAliProductsList -= request_OnAliProductsList;
            _request.Stop();
        }
    }
}
