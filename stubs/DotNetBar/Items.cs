// 代用品：DevComponents.DotNetBar 控件库（商业库，无处可取）中的菜单项
// （BaseItem、ButtonItem、LabelItem、TextBoxItem、ComboBoxItem、Command）。
// 项本身不绘制：放进 Bar、右键菜单或 ButtonX 下拉时，由 Windows Forms 的 ToolStrip 项显示，
// 点击、勾选、可用、可见都与显示它的 ToolStrip 项同步。
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// 所有菜单项的基类
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class BaseItem : Component
    {
        private string _text = "";
        private bool _enabled = true;
        private bool _visible = true;
        private string _tooltip;

        /// <summary>
        /// 当前显示本项的 ToolStrip 项（未显示时为 null）
        /// </summary>
        internal ToolStripItem View;

        public BaseItem()
        {
            SubItems = new SubItemsCollection(this);
        }

        public string Name { get; set; }
        public object Tag { get; set; }
        public bool BeginGroup { get; set; }
        /// <summary>
        /// GlobalItem is only stored in this stub, so a change to this item never reaches other
        /// items with the same Name. DotNetBar applies such changes to all global items of that
        /// name.
        /// </summary>
        public bool GlobalItem { get; set; }
        public eItemAlignment ItemAlignment { get; set; }

        public string Tooltip
        {
            get { return _tooltip; }
            set { _tooltip = value; Sync(); }
        }

        /// <summary>
        /// 子项（弹出菜单的内容）
        /// </summary>
        public SubItemsCollection SubItems { get; }

        public virtual string Text
        {
            get { return _text; }
            set { _text = value ?? ""; Sync(); }
        }

        public bool Enabled
        {
            get { return _enabled; }
            set { _enabled = value; Sync(); }
        }

        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; Sync(); }
        }

        public event EventHandler Click;

        /// <summary>
        /// 项被点击（ButtonItem 先执行关联的命令）
        /// </summary>
        protected virtual void OnClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 生成显示本项的 ToolStrip 项
        /// </summary>
        internal virtual ToolStripItem CreateView()
        {
            var view = new ToolStripLabel();
            Attach(view);
            return view;
        }

        internal void Attach(ToolStripItem view)
        {
            View = view;
            view.Tag = this;
            Sync();
        }

        /// <summary>
        /// 把本项的状态写到显示它的 ToolStrip 项上
        /// </summary>
        protected virtual void Sync()
        {
            if (View == null) return;
            View.Text = Text;
            View.Enabled = Enabled;
            View.Available = Visible;
            View.ToolTipText = Tooltip;
            View.Alignment = ItemAlignment == eItemAlignment.Far ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
        }

        /// <summary>
        /// 把一组项放进 ToolStrip 项集合，BeginGroup 的项前加分隔线
        /// </summary>
        internal static void Fill(ToolStripItemCollection target, SubItemsCollection items)
        {
            target.Clear();
            foreach (var item in items)
            {
                if (item.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
                target.Add(item.CreateView());
            }
        }
    }

    /// <summary>
    /// 子项集合；内容变化时通知所有者重建显示
    /// </summary>
    public class SubItemsCollection : Collection<BaseItem>
    {
        private readonly object _owner;

        internal event EventHandler Changed;

        public SubItemsCollection(object owner)
        {
            _owner = owner;
        }

        public void AddRange(BaseItem[] items)
        {
            foreach (var item in items) Items.Add(item);
            Changed?.Invoke(_owner, EventArgs.Empty);
        }

        protected override void InsertItem(int index, BaseItem item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(_owner, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke(_owner, EventArgs.Empty);
        }

        protected override void SetItem(int index, BaseItem item)
        {
            base.SetItem(index, item);
            Changed?.Invoke(_owner, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke(_owner, EventArgs.Empty);
        }
    }

    /// <summary>
    /// 按钮项：可带图片、勾选标记和子菜单
    /// </summary>
    public class ButtonItem : BaseItem
    {
        private bool _checked;
        private Image _image;
        private bool _fontBold;
        private Icon _icon;

        public ButtonItem()
        {
            SubItems.Changed += (s, e) =>
            {
                if (View is ToolStripMenuItem menu) Fill(menu.DropDownItems, SubItems);
            };
        }

        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; Sync(); }
        }

        public Image Image
        {
            get { return _image; }
            set { _image = value; Sync(); }
        }

        public Icon Icon
        {
            get { return _icon; }
            set { _icon = value; Image = value?.ToBitmap(); }
        }

        public bool FontBold
        {
            get { return _fontBold; }
            set { _fontBold = value; Sync(); }
        }

        /// <summary>
        /// ButtonStyle is only stored in this stub, so the menu item shows both its image and its
        /// text whatever the value. In DotNetBar, TextOnlyAlways hides the image.
        /// </summary>
        public eButtonStyle ButtonStyle { get; set; }
        public string KeyTips { get; set; }
        public bool AutoExpandOnClick { get; set; }
        public Command Command { get; set; }

        /// <summary>
        /// 子菜单弹出前
        /// </summary>
        public event EventHandler PopupShowing;

        internal void RaisePopupShowing()
        {
            PopupShowing?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnClick()
        {
            Command?.Execute(this);
            base.OnClick();
        }

        internal override ToolStripItem CreateView()
        {
            var view = new ToolStripMenuItem();
            view.Click += (s, e) => OnClick();
            view.DropDownOpening += (s, e) =>
            {
                RaisePopupShowing();
                Fill(view.DropDownItems, SubItems);
            };
            Fill(view.DropDownItems, SubItems);
            Attach(view);
            return view;
        }

        protected override void Sync()
        {
            base.Sync();
            if (!(View is ToolStripMenuItem view)) return;
            view.Checked = Checked;
            view.Image = Image;
            view.ImageScaling = ToolStripItemImageScaling.None;
            if (FontBold && !view.Font.Bold) view.Font = new Font(view.Font, FontStyle.Bold);
        }
    }

    /// <summary>
    /// 文字标签项
    /// </summary>
    public class LabelItem : BaseItem
    {
        private Image _image;

        public Image Image
        {
            get { return _image; }
            set { _image = value; Sync(); }
        }

        public Color SingleLineColor { get; set; }

        protected override void Sync()
        {
            base.Sync();
            if (View != null) View.Image = Image;
        }
    }

    /// <summary>
    /// 菜单中的文本框项
    /// </summary>
    public class TextBoxItem : BaseItem
    {
        /// <summary>
        /// WatermarkText and WatermarkColor are only stored in this stub, so the ToolStripTextBox
        /// shows no hint in an empty box. DotNetBar draws the watermark there.
        /// </summary>
        public string WatermarkText { get; set; }
        public Color WatermarkColor { get; set; }

        public event EventHandler LostFocus;

        internal override ToolStripItem CreateView()
        {
            var view = new ToolStripTextBox();
            Attach(view);
            view.TextChanged += (s, e) => base.Text = view.Text;
            view.LostFocus += (s, e) => LostFocus?.Invoke(this, EventArgs.Empty);
            return view;
        }
    }

    /// <summary>
    /// 组合框项；也被直接放进 ComboBoxEx 作为一个可选条目
    /// </summary>
    public class ComboBoxItem : BaseItem
    {
        public ComboBoxItem(string name)
        {
            Name = name;
        }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// 命令：被项或按钮执行时引发 Executed
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public class Command : Component
    {
        public Command(IContainer container)
        {
            container?.Add(this);
        }

        public string Name { get; set; }

        public event EventHandler Executed;

        public void Execute(object source)
        {
            Executed?.Invoke(source, EventArgs.Empty);
        }
    }
}
