// 代用品：DevComponents.DotNetBar 控件库（商业库，无处可取）中的 Bar 与 ContextMenuBar。
// Bar 用 Windows Forms 的 MenuStrip 显示它的项：菜单能打开、点击、勾选；外观属性只保存不生效。
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// 菜单栏、工具栏或状态栏
    /// </summary>
    public class Bar : MenuStrip, ISupportInitialize
    {
        private int _init;

        public Bar()
        {
            Dock = DockStyle.None;
            Items = new SubItemsCollection(this);
            Items.Changed += (s, e) => Rebuild();
        }

        /// <summary>
        /// 栏中的项
        /// </summary>
        public new SubItemsCollection Items { get; }

        public eBarType BarType { get; set; }
        /// <summary>
        /// The docking flags are only stored in this stub, so the bar is never docked, moved or
        /// floated. DotNetBar lets a bar with these flags be dragged to the allowed sides or
        /// undocked.
        /// </summary>
        public bool CanDockBottom { get; set; }
        public bool CanDockLeft { get; set; }
        public bool CanDockRight { get; set; }
        public bool CanDockTab { get; set; }
        public bool CanDockTop { get; set; }
        public bool CanUndock { get; set; }
        public eBorderType DockedBorderStyle { get; set; }
        public eGrabHandleStyle GrabHandleStyle { get; set; }
        public int ItemSpacing { get; set; }
        public bool MenuBar { get; set; }
        public eDotNetBarStyle Style { get; set; }

        public void BeginInit()
        {
            _init++;
        }

        public void EndInit()
        {
            if (--_init <= 0)
            {
                _init = 0;
                Rebuild();
            }
        }

        /// <summary>
        /// 按 Items 重建 MenuStrip 的内容
        /// </summary>
        protected virtual void Rebuild()
        {
            if (_init > 0) return;
            SuspendLayout();
            BaseItem.Fill(base.Items, Items);
            ResumeLayout();
        }
    }

    /// <summary>
    /// 右键菜单：运行时不显示，只把它的项作为其它控件的右键菜单弹出
    /// </summary>
    public class ContextMenuBar : Bar
    {
        public ContextMenuBar()
        {
            Visible = false;
        }

        protected override void Rebuild()
        {
        }

        /// <summary>
        /// 指定控件右键时弹出 menu 的子项；弹出前引发 menu 的 PopupShowing
        /// </summary>
        public void SetContextMenuEx(Control control, BaseItem menu)
        {
            if (control == null) return;
            if (menu == null)
            {
                control.ContextMenuStrip = null;
                return;
            }
            var strip = new ContextMenuStrip();
            BaseItem.Fill(strip.Items, menu.SubItems);
            strip.Opening += (s, e) =>
            {
                (menu as ButtonItem)?.RaisePopupShowing();
                BaseItem.Fill(strip.Items, menu.SubItems);
                e.Cancel = strip.Items.Count == 0;
            };
            control.ContextMenuStrip = strip;
        }
    }
}
