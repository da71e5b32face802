// 代用品：DevComponents.DotNetBar 控件库（商业库，无处可取）中的一般控件
// （LabelX、ButtonX、PanelEx、ExpandableSplitter、StyleManager）。
// 都建在同功能的 Windows Forms 控件上；文字标记（<b>、<font> 等）显示时去掉标签。
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// 文字标记的处理
    /// </summary>
    internal static class Markup
    {
        private static readonly Regex Tag = new Regex(@"</?[a-zA-Z][^<>]*>");

        /// <summary>
        /// 去掉标记标签，&lt;br/&gt; 换成换行
        /// </summary>
        public static string Strip(string text)
        {
            if (string.IsNullOrEmpty(text) || text.IndexOf('<') < 0) return text ?? "";
            text = Regex.Replace(text, @"<br\s*/?>", "\n", RegexOptions.IgnoreCase);
            return Tag.Replace(text, "").Replace("&nbsp;", " ").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&amp;", "&");
        }

        public static ContentAlignment Align(StringAlignment h, StringAlignment v)
        {
            var row = v == StringAlignment.Near ? 0 : v == StringAlignment.Center ? 1 : 2;
            var col = h == StringAlignment.Near ? 0 : h == StringAlignment.Center ? 1 : 2;
            return (ContentAlignment)(1 << (row * 4 + col));
        }
    }

    /// <summary>
    /// 支持文字标记的标签
    /// </summary>
    public class LabelX : Label
    {
        private StringAlignment _textAlignment = StringAlignment.Near;
        private StringAlignment _textLineAlignment = StringAlignment.Center;
        private bool _wordWrap;

        public LabelX()
        {
            TextAlign = ContentAlignment.MiddleLeft;
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public StringAlignment TextAlignment
        {
            get { return _textAlignment; }
            set { _textAlignment = value; TextAlign = Markup.Align(_textAlignment, _textLineAlignment); }
        }

        public StringAlignment TextLineAlignment
        {
            get { return _textLineAlignment; }
            set { _textLineAlignment = value; TextAlign = Markup.Align(_textAlignment, _textLineAlignment); }
        }

        public bool WordWrap
        {
            get { return _wordWrap; }
            set { _wordWrap = value; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var flags = TextFormatFlags.NoPrefix;
            switch (_textAlignment)
            {
                case StringAlignment.Center: flags |= TextFormatFlags.HorizontalCenter; break;
                case StringAlignment.Far: flags |= TextFormatFlags.Right; break;
            }
            switch (_textLineAlignment)
            {
                case StringAlignment.Center: flags |= TextFormatFlags.VerticalCenter; break;
                case StringAlignment.Far: flags |= TextFormatFlags.Bottom; break;
            }
            flags |= _wordWrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine;
            var color = Enabled ? ForeColor : SystemColors.GrayText;
            TextRenderer.DrawText(e.Graphics, Markup.Strip(Text), Font, ClientRectangle, color, flags);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }
    }

    /// <summary>
    /// 按钮；有子项时右侧 SubItemsExpandWidth 宽的区域弹出子菜单
    /// </summary>
    public class ButtonX : Button
    {
        private static readonly ToolTip Tip = new ToolTip();
        private readonly ContextMenuStrip _popup = new ContextMenuStrip();
        private eButtonColor _colorTable;
        private string _tooltip;
        private bool _arrowPressed;

        public ButtonX()
        {
            SubItems = new SubItemsCollection(this);
            SubItemsExpandWidth = 20;
        }

        public SubItemsCollection SubItems { get; }
        public int SubItemsExpandWidth { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public ShapeDescriptor Shape { get; set; }
        public Command Command { get; set; }
        public eHotTrackingStyle HotTrackingStyle { get; set; }
        /// <summary>
        /// HoverImage and PressedImage are only stored in this stub, so the button keeps its normal
        /// Image on mouse-over and press. DotNetBar's ButtonX switches to these images in those
        /// states.
        /// </summary>
        public Image HoverImage { get; set; }
        public Image PressedImage { get; set; }

        /// <summary>
        /// 配色；Flat 时按钮不画边框
        /// </summary>
        public eButtonColor ColorTable
        {
            get { return _colorTable; }
            set
            {
                _colorTable = value;
                FlatStyle = value == eButtonColor.Flat ? FlatStyle.Flat : FlatStyle.Standard;
                FlatAppearance.BorderSize = value == eButtonColor.Flat ? 0 : 1;
            }
        }

        public string Tooltip
        {
            get { return _tooltip; }
            set { _tooltip = value; Tip.SetToolTip(this, value); }
        }

        /// <summary>
        /// 子菜单弹出前
        /// </summary>
        public event EventHandler PopupOpen;

        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            _arrowPressed = SubItems.Count > 0 && mevent.X >= Width - SubItemsExpandWidth;
            base.OnMouseDown(mevent);
        }

        protected override void OnClick(EventArgs e)
        {
            var arrow = _arrowPressed;
            _arrowPressed = false;
            if (arrow)
            {
                PopupOpen?.Invoke(this, EventArgs.Empty);
                BaseItem.Fill(_popup.Items, SubItems);
                _popup.Show(this, new Point(0, Height));
                return;
            }
            Command?.Execute(this);
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            // Mono 的按钮在文字高于可用区域时整行不画(缺少设计时字体、自动缩放后按钮变矮)，此时不裁剪地补画文字
            if (!string.IsNullOrEmpty(Text) && TextRenderer.MeasureText(Text, Font).Height > ClientSize.Height - 8)
                TextRenderer.DrawText(pevent.Graphics, Text, Font, ClientRectangle, Enabled ? ForeColor : SystemColors.GrayText,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine | TextFormatFlags.NoClipping);
            if (SubItems.Count == 0) return;
            var x = Width - SubItemsExpandWidth;
            var g = pevent.Graphics;
            using (var pen = new Pen(SystemColors.ControlDark)) g.DrawLine(pen, x, 4, x, Height - 5);
            var cx = x + SubItemsExpandWidth / 2;
            var cy = Height / 2;
            g.FillPolygon(Enabled ? SystemBrushes.ControlText : SystemBrushes.GrayText,
                new[] { new Point(cx - 4, cy - 2), new Point(cx + 4, cy - 2), new Point(cx, cy + 2) });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _popup.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// 带样式的面板
    /// </summary>
    public class PanelEx : Panel
    {
        /// <summary>
        /// Style and ColorSchemeStyle are only kept in this stub, and the panel paints as a plain
        /// Panel. DotNetBar's PanelEx draws the background colours and border that Style describes.
        /// </summary>
        public ItemStyle Style { get; } = new ItemStyle();
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
    }

    /// <summary>
    /// 可折叠的分隔条
    /// </summary>
    public class ExpandableSplitter : Splitter
    {
        /// <summary>
        /// In this stub the splitter is a plain Splitter, and clicking it never collapses or
        /// expands the neighbouring control as DotNetBar's ExpandableSplitter does. Every colour
        /// and scheme part below is only stored.
        /// </summary>
        public eSplitterStyle Style { get; set; }
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public Color ExpandFillColor { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public Color ExpandLineColor { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public Color GripDarkColor { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public Color GripLightColor { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public Color HotBackColor { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public Color HotBackColor2 { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public Color HotExpandFillColor { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public Color HotExpandLineColor { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public Color HotGripDarkColor { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }
    }

    /// <summary>
    /// 全局配色管理
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class StyleManager : Component
    {
        public StyleManager(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>
        /// ManagerStyle is only stored in this stub, so setting it restyles nothing. DotNetBar's
        /// StyleManager applies the chosen colour scheme to the controls it manages.
        /// </summary>
        public eStyle ManagerStyle { get; set; }
    }
}
