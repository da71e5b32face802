// 代用品：DevComponents.DotNetBar 控件库（商业库，无处可取）中的样式与本地化类型。
// 样式只保存设计器写入的值，本代用品按 Windows Forms 的默认外观绘制。
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// 元素样式（边框、背景、文字对齐）
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ElementStyle
    {
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
        public Color BackColor { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public Color BorderColor { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public Color BorderTopColor { get; set; }
        public eColorSchemePart BorderTopColorSchemePart { get; set; }
        public int BorderTopWidth { get; set; }
        public int BorderBottomWidth { get; set; }
        public int BorderLeftWidth { get; set; }
        public int BorderRightWidth { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
    }

    /// <summary>
    /// 编辑框内附带按钮的设置
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class InputButtonSettings
    {
        public Image Image { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; }
        public eShortcut Shortcut { get; set; }
    }

    /// <summary>
    /// 颜色：直接给定颜色或取配色方案中的一部分
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>
    /// 面板样式
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public int GradientAngle { get; set; }
    }

    /// <summary>
    /// 按钮形状
    /// </summary>
    public class ShapeDescriptor
    {
    }

    /// <summary>
    /// 圆角矩形按钮形状
    /// </summary>
    public class RoundRectangleShapeDescriptor : ShapeDescriptor
    {
        public RoundRectangleShapeDescriptor(int cornerSize)
        {
            CornerSize = cornerSize;
        }

        public int CornerSize { get; set; }
    }

    /// <summary>
    /// 控件要显示一段内置文字时的本地化参数：处理者可给出 LocalizedValue
    /// </summary>
    public class LocalizeEventArgs : EventArgs
    {
        public string Key { get; set; }
        public string LocalizedValue { get; set; }
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Only the delegate type exists in this stub, and nothing here raises a localization event.
    /// The library's manager is a full component whose LocalizeString event lets handlers supply
    /// built-in texts.
    /// </summary>
    public class DotNetBarManager
    {
        public delegate void LocalizeStringEventHandler(object sender, LocalizeEventArgs e);
    }
}
