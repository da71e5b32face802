/*
 * The detail panel of the plan editor: shows one product (title as a link to its page, price, pay
 * flag or product type, keyword, class, plan time) and its thumbnail from the thumbnail store.
 * MainForm calls ShowAliProductInfo with the ID of the first selected product.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using log4net;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.AliProducts;
using X.AliFaFa.UI.Miscellaneous;

namespace X.AliFaFa.UI.AliProduct
{
    /// <summary>
    /// 商品详细信息
    /// </summary>
    public partial class AliProductCtrl : UserControl
    {
        private static readonly ILog Log = LogManager.GetLogger(typeof(AliProductCtrl));

        /// <summary>
        /// Shared by every panel; created on first use, since the user database exists only after
        /// login.
        /// </summary>
        private static AliThumbnailManager thumbnails;

        public AliProductCtrl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 当前显示的商品ID
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// 显示指定商品的信息；找不到时清空
        /// </summary>
        public void ShowAliProductInfo(int id)
        {
            ID = id;
            var info = AliFaFaManager.Manager.ProductManager.GetAliProductInfo(id);
            infoListView.Items.Clear();
            SetThumbnail(null);
            if (info == null)
            {
                titleLinkLabel.Text = "";
                titleLinkLabel.Tag = null;
                return;
            }
            titleLinkLabel.Text = info.Title;
            titleLinkLabel.Tag = info.Url;
            AddRow("商品ID", info.ProductID);
            AddRow("价格", info.Price);
            if (AliFaFaManager.InternationalEdition)
                AddRow("商品类型", info.GetProductType() == Data.AliProduct.AliProductType.Product ? "产品信息" : "供应信息");
            else
                AddRow("支付宝", info.AliPay ? "支付宝" : "非支付宝");
            AddRow("关键词", info.KeyWord);
            AddRow("类目", info.Memo);
            AddRow("计划时间", info.Plan == null ? "未设置" : info.Plan.PlanTimeString);
            AddRow("更新时间", info.UpdateTime.ToString("yyyy-MM-dd HH:mm"));
            AddRow("链接", info.Url);
            try
            {
                if (thumbnails == null) thumbnails = new AliThumbnailManager(AliFaFaPath.GetUserDataConnectString());
                // Fetches missing thumbnails in the background, at most once an hour.
                thumbnails.UpdataImages();
                var data = thumbnails.GetImage(id);
                if (data != null) SetThumbnail(Image.FromStream(new MemoryStream(data)));
            }
            catch (Exception ex)
            {
                Log.Error("读取商品缩略图时发生错误", ex);
            }
        }

        private void AddRow(string name, string value)
        {
            infoListView.Items.Add(new ListViewItem(new[] {name, value ?? ""}));
        }

        private void SetThumbnail(Image image)
        {
            var old = thumbnailPictureBox.Image;
            thumbnailPictureBox.Image = image;
            if (old != null) old.Dispose();
        }

        private void titleLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var url = titleLinkLabel.Tag as string;
            if (!string.IsNullOrEmpty(url)) OpenUrlFuncs.OpenUrl(url);
        }
    }
}
