// 代用品：DevComponents.DotNetBar 控件库（商业库，无处可取）中被调用到的枚举。
// 取值只用于外观设置，本代用品不据此改变绘制。
namespace DevComponents.DotNetBar
{
    public enum eBarType { Toolbar, MenuBar, StatusBar, DockWindow }
    public enum eBorderType { None, SingleLine, Raised, Sunken, Etched, Bump, DoubleLine }
    public enum eButtonColor { Flat, BlueWithBackground, OrangeWithBackground, Office2007WithBackground, Orange, Blue, Magenta }
    public enum eButtonStyle { Default, TextOnlyAlways, ImageAndText }
    public enum eCheckBoxStyle { CheckBox, RadioButton }
    public enum eColorSchemePart
    {
        None, BarBackground, BarBackground2, BarDockedBorder, ItemCheckedBackground, ItemPressedBackground,
        ItemText, PanelBackground, PanelBackground2, PanelBorder, PanelText
    }
    public enum eCornerType { Inherit, Square, Rounded, Diagonal }
    public enum eDotNetBarStyle { OfficeXP, Office2000, Office2003, VS2005, Office2007, StyleManagerControlled }
    public enum eGrabHandleStyle { None, Single, Double, ResizeHandle }
    public enum eHotTrackingStyle { Default, None, Color, Image }
    public enum eItemAlignment { Near, Center, Far }
    public enum eShortcut { None, F2, AltDown }
    public enum eSplitterStyle { Default, Mozilla }
    public enum eStyle { Office2007Blue, Office2007Silver, Office2007Black }
    public enum eStyleBorderType { None, Solid, Etched, Double }
    public enum eStyleTextAlignment { Near, Center, Far }
    /// <summary>向导按钮状态：Default 表示按向导自己的规则。</summary>
    public enum eWizardButtonState { Default, True, False }
}

namespace DevComponents.Editors
{
    public enum eDateTimePickerFormat { Long, Short, ShortTime, LongTime, Custom }
    public enum eInputFieldNavigation { None, Tab, Arrows, Page, All }
}
