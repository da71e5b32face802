// 代用品：DevComponents.DotNetBar 控件库（商业库，无处可取）中的 DevComponents.DotNetBar.Controls
// （CheckBoxX、TextBoxX、ComboBoxEx、ListViewEx、ProgressBarX、WarningBox），
// 都建在同功能的 Windows Forms 控件上。
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// 复选框；CheckBoxStyle 为 RadioButton 时与同一容器中的同类框互斥
    /// </summary>
    public class CheckBoxX : CheckBox
    {
        private eCheckBoxStyle _style;

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public object CheckValue { get; set; }

        public eCheckBoxStyle CheckBoxStyle
        {
            get { return _style; }
            set { _style = value; AutoCheck = value != eCheckBoxStyle.RadioButton; }
        }

        protected override void OnClick(EventArgs e)
        {
            if (_style == eCheckBoxStyle.RadioButton) Checked = true;
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (_style == eCheckBoxStyle.RadioButton && Checked && Parent != null)
            {
                foreach (Control ctrl in Parent.Controls)
                {
                    if (ctrl != this && ctrl is CheckBoxX box && box._style == eCheckBoxStyle.RadioButton) box.Checked = false;
                }
            }
            base.OnCheckedChanged(e);
        }
    }

    /// <summary>
    /// 文本框
    /// </summary>
    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
        /// <summary>
        /// WatermarkText is only stored in this stub, so an empty box shows nothing. DotNetBar's
        /// TextBoxX draws this hint text while the box is empty.
        /// </summary>
        public string WatermarkText { get; set; }
        public InputButtonSettings ButtonCustom { get; } = new InputButtonSettings();
        public InputButtonSettings ButtonCustom2 { get; } = new InputButtonSettings();
    }

    /// <summary>
    /// 组合框；自绘模式下按 DisplayMember 画出条目文字
    /// </summary>
    public class ComboBoxEx : ComboBox
    {
        public eDotNetBarStyle Style { get; set; }
        /// <summary>
        /// WatermarkText is likewise only stored here, and no hint is drawn in an empty combo box.
        /// </summary>
        public string WatermarkText { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0 && e.Index < Items.Count)
            {
                var color = (e.State & DrawItemState.Selected) != 0 ? SystemColors.HighlightText : ForeColor;
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font ?? Font, e.Bounds, color,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }

    /// <summary>
    /// 列表视图
    /// </summary>
    public class ListViewEx : ListView
    {
        public ElementStyle Border { get; } = new ElementStyle();
    }

    /// <summary>
    /// 进度条
    /// </summary>
    public class ProgressBarX : ProgressBar
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }

    /// <summary>
    /// 提示条：显示一段（带标记的）文字和一个关闭按钮，点关闭引发 CloseClick
    /// </summary>
    public class WarningBox : Panel
    {
        private readonly LabelX _label = new LabelX { Dock = DockStyle.Fill };
        private readonly Button _close = new Button { Dock = DockStyle.Right, Width = 28, Text = "×", FlatStyle = FlatStyle.Flat };

        public WarningBox()
        {
            _close.FlatAppearance.BorderSize = 0;
            _close.Click += (s, e) => CloseClick?.Invoke(this, EventArgs.Empty);
            Controls.Add(_label);
            Controls.Add(_close);
        }

        /// <summary>
        /// OptionsButtonVisible is only stored in this stub, and the box never shows any button but
        /// the close button. DotNetBar shows an Options button when this is true.
        /// </summary>
        public bool OptionsButtonVisible { get; set; }

        public override string Text
        {
            get { return _label.Text; }
            set { _label.Text = value; }
        }

        public event EventHandler CloseClick;
    }
}
