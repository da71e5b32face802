/*
 * The plan preview under the product list: a bar per minute slot of the day from
 * ReporstChartHelper.GetPlanShowTable, the number of products planned in it. ShowChart picks the
 * keyword ("" for all). The control draws all keywords as soon as it becomes visible and redraws
 * whenever the products' plans or keywords change, so the panel stays current without MainForm's
 * help.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using X.AliFaFa.Data.AliProduct;
using X.AliFaFa.Funcs;
using X.AliFaFa.Funcs.Reporst;

namespace X.AliFaFa.UI.Reporst
{
    /// <summary>
    /// 发布时间预览图
    /// </summary>
    public partial class ReporstChartCtrl : UserControl
    {
        private List<ReporstShowInfo> points;
        private string keyWord = string.Empty;

        public ReporstChartCtrl()
        {
            InitializeComponent();
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.AllPaintingInWmPaint, true);
        }

        /// <summary>
        /// 当前显示的关键词，空串为所有
        /// </summary>
        public string KeyWord
        {
            get { return keyWord; }
        }

        /// <summary>
        /// 显示指定关键词的发布时间分布；空串或null显示所有关键词
        /// </summary>
        public void ShowChart(string keyWord)
        {
            this.keyWord = keyWord ?? string.Empty;
            points = ReporstChartHelper.GetPlanShowTable(this.keyWord);
            Invalidate();
        }

        private static AliProductManager ProductManager
        {
            get { return AliFaFaManager.Manager == null ? null : AliFaFaManager.Manager.ProductManager; }
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (ProductManager == null) return;
            ProductManager.OnAliProductPlanUpdated += ProductManager_Updated;
            ProductManager.OnAliProductInfoUpdated += ProductManager_Updated;
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (ProductManager != null)
            {
                ProductManager.OnAliProductPlanUpdated -= ProductManager_Updated;
                ProductManager.OnAliProductInfoUpdated -= ProductManager_Updated;
            }
            base.OnHandleDestroyed(e);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible && ProductManager != null) ShowChart(keyWord);
        }

        /// <summary>
        /// Raised on any thread; redrawn on the UI thread, and only while shown.
        /// </summary>
        private void ProductManager_Updated(object sender, List<AliProductInfo> infos)
        {
            if (!IsHandleCreated) return;
            BeginInvoke((MethodInvoker) delegate
            {
                if (Visible) ShowChart(keyWord);
            });
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            var area = new Rectangle(30, 4, Width - 38, Height - 24);
            if (area.Width <= 0 || area.Height <= 0) return;
            g.DrawRectangle(SystemPens.ControlDark, area);
            if (points == null || points.Count == 0) return;
            var max = 1;
            foreach (var p in points) max = Math.Max(max, p.Point);
            g.DrawString(max.ToString(), Font, Brushes.Gray, 2, area.Top);
            g.DrawString("0", Font, Brushes.Gray, 2, area.Bottom - Font.Height);
            var step = (float) area.Width / points.Count;
            // Time labels every whole number of hours that leaves at least 40 pixels between them.
            var labelEvery = 60 * (int) Math.Max(1, Math.Ceiling(40 / (step * 60)));
            for (var i = 0; i < points.Count; i++)
            {
                var x = area.Left + i * step;
                var h = (float) area.Height * points[i].Point / max;
                if (h > 0) g.FillRectangle(Brushes.SteelBlue, x, area.Bottom - h, Math.Max(1, step - 1), h);
                if (i % labelEvery != 0) continue;
                // Each label is centred under its tick.
                var label = string.Format("{0:00}:{1:00}", points[i].Time.Hours, points[i].Time.Minutes);
                g.DrawLine(SystemPens.ControlDark, x, area.Bottom, x, area.Bottom + 3);
                g.DrawString(label, Font, Brushes.Gray, x - g.MeasureString(label, Font).Width / 2, area.Bottom + 2);
            }
        }
    }
}
