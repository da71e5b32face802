// 代用品：DevComponents.DotNetBar 控件库（商业库，无处可取）中的 Wizard 与 WizardPage。
// 向导上方显示当前页的标题与说明，下方是上一步/下一步/完成/取消按钮；
// 按钮先引发当前页的同名事件，事件未取消才翻页，翻到的页引发 AfterPageDisplayed。
// 按钮用 ButtonX：Mono 在按钮变矮时不画文字，ButtonX 补画。
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class WizardPageChangeEventArgs : EventArgs
    {
        public WizardPageChangeEventArgs(WizardPage newPage, WizardPage oldPage)
        {
            NewPage = newPage;
            OldPage = oldPage;
        }

        public WizardPage NewPage { get; }
        public WizardPage OldPage { get; }
    }

    public delegate void WizardPageChangeEventHandler(object sender, WizardPageChangeEventArgs e);

    /// <summary>
    /// 向导的一页
    /// </summary>
    public class WizardPage : Panel
    {
        private string _pageTitle = "";
        private string _pageDescription = "";
        private eWizardButtonState _back, _next, _cancel, _finish, _backVisible, _cancelVisible;

        public string PageTitle
        {
            get { return _pageTitle; }
            set { _pageTitle = value ?? ""; (Parent as Wizard)?.RefreshState(); }
        }

        public string PageDescription
        {
            get { return _pageDescription; }
            set { _pageDescription = value ?? ""; (Parent as Wizard)?.RefreshState(); }
        }

        public Image PageHeaderImage { get; set; }
        public bool AntiAlias { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();

        public eWizardButtonState BackButtonEnabled
        {
            get { return _back; }
            set { _back = value; (Parent as Wizard)?.RefreshState(); }
        }

        public eWizardButtonState NextButtonEnabled
        {
            get { return _next; }
            set { _next = value; (Parent as Wizard)?.RefreshState(); }
        }

        public eWizardButtonState CancelButtonEnabled
        {
            get { return _cancel; }
            set { _cancel = value; (Parent as Wizard)?.RefreshState(); }
        }

        public eWizardButtonState FinishButtonEnabled
        {
            get { return _finish; }
            set { _finish = value; (Parent as Wizard)?.RefreshState(); }
        }

        public eWizardButtonState BackButtonVisible
        {
            get { return _backVisible; }
            set { _backVisible = value; (Parent as Wizard)?.RefreshState(); }
        }

        public eWizardButtonState CancelButtonVisible
        {
            get { return _cancelVisible; }
            set { _cancelVisible = value; (Parent as Wizard)?.RefreshState(); }
        }

        public event CancelEventHandler BackButtonClick;
        public event CancelEventHandler NextButtonClick;
        public event CancelEventHandler CancelButtonClick;
        public event CancelEventHandler FinishButtonClick;
        public event WizardPageChangeEventHandler AfterPageDisplayed;

        internal bool RaiseButton(string which)
        {
            var e = new CancelEventArgs();
            switch (which)
            {
                case "back": BackButtonClick?.Invoke(this, e); break;
                case "next": NextButtonClick?.Invoke(this, e); break;
                case "cancel": CancelButtonClick?.Invoke(this, e); break;
                default: FinishButtonClick?.Invoke(this, e); break;
            }
            return !e.Cancel;
        }

        internal void RaiseAfterPageDisplayed(WizardPageChangeEventArgs e)
        {
            AfterPageDisplayed?.Invoke(this, e);
        }
    }

    /// <summary>
    /// 向导页集合；变化时通知向导
    /// </summary>
    public class WizardPageCollection : Collection<WizardPage>
    {
        private readonly Wizard _owner;

        internal WizardPageCollection(Wizard owner)
        {
            _owner = owner;
        }

        public void AddRange(WizardPage[] pages)
        {
            foreach (var page in pages) Items.Add(page);
            _owner.PagesChanged();
        }

        protected override void InsertItem(int index, WizardPage item)
        {
            base.InsertItem(index, item);
            _owner.PagesChanged();
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            _owner.PagesChanged();
        }

        protected override void SetItem(int index, WizardPage item)
        {
            base.SetItem(index, item);
            _owner.PagesChanged();
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _owner.PagesChanged();
        }
    }

    /// <summary>
    /// 向导控件
    /// </summary>
    public class Wizard : UserControl
    {
        private readonly Panel _header = new Panel { Dock = DockStyle.Top, Height = 64, BackColor = Color.White };
        private readonly Label _title = new Label { Location = new Point(12, 8), AutoSize = true };
        private readonly Label _description = new Label { Location = new Point(28, 30), AutoSize = false };
        private readonly PictureBox _headerPicture = new PictureBox { Dock = DockStyle.Right, Width = 64, SizeMode = PictureBoxSizeMode.CenterImage };
        private readonly Panel _footer = new Panel { Dock = DockStyle.Bottom, Height = 40 };
        private readonly Button _back = new ButtonX();
        private readonly Button _next = new ButtonX();
        private readonly Button _finish = new ButtonX();
        private readonly Button _cancel = new ButtonX();
        /// <summary>
        /// The Help button gets no Click handler in this stub, so clicking it does nothing. The
        /// library's Wizard reports the click through its HelpButtonClick event.
        /// </summary>
        private readonly Button _help = new ButtonX();
        private WizardPage _selected;
        private bool _helpVisible = true;

        public Wizard()
        {
            WizardPages = new WizardPageCollection(this);
            _header.Controls.Add(_description);
            _header.Controls.Add(_title);
            _header.Controls.Add(_headerPicture);
            var buttons = new[] { _help, _back, _next, _finish, _cancel };
            foreach (var button in buttons)
            {
                button.Size = new Size(75, 23);
                button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                _footer.Controls.Add(button);
            }
            _back.Text = "< Back";
            _next.Text = "Next >";
            _finish.Text = "Finish";
            _cancel.Text = "Cancel";
            _help.Text = "Help";
            _back.Click += (s, e) => Navigate(-1, "back");
            _next.Click += (s, e) => Navigate(1, "next");
            // Cancel and Finish only raise the current page's event here. Whether a handler
            // cancelled it is ignored, and the wizard itself raises no event of its own.
            _cancel.Click += (s, e) => _selected?.RaiseButton("cancel");
            _finish.Click += (s, e) => _selected?.RaiseButton("finish");
            Controls.Add(_header);
            Controls.Add(_footer);
            LayoutChrome();
        }

        public WizardPageCollection WizardPages { get; }

        public string BackButtonText { get { return _back.Text; } set { _back.Text = value; } }
        public string NextButtonText { get { return _next.Text; } set { _next.Text = value; } }
        public string FinishButtonText { get { return _finish.Text; } set { _finish.Text = value; } }
        public string CancelButtonText { get { return _cancel.Text; } set { _cancel.Text = value; } }
        public int FinishButtonTabIndex { get { return _finish.TabIndex; } set { _finish.TabIndex = value; } }
        public bool HelpButtonVisible { get { return _helpVisible; } set { _helpVisible = _help.Visible = value; LayoutChrome(); } }
        public Font HeaderCaptionFont { get { return _title.Font; } set { _title.Font = value; } }
        public Font HeaderDescriptionFont { get { return _description.Font; } set { _description.Font = value; } }
        public int HeaderDescriptionIndent { get { return _description.Left - _title.Left; } set { _description.Left = _title.Left + value; } }
        public Image HeaderImage { get; set; }
        public ElementStyle FooterStyle { get; } = new ElementStyle();
        public ElementStyle HeaderStyle { get; } = new ElementStyle();

        /// <summary>
        /// 页集合变化：新页放进控件中；当前页不在（非空的）集合中时显示第一页
        /// </summary>
        internal void PagesChanged()
        {
            foreach (var page in WizardPages)
            {
                if (page.Parent != this)
                {
                    page.Visible = false;
                    Controls.Add(page);
                }
            }
            if (WizardPages.Count > 0 && (_selected == null || !WizardPages.Contains(_selected)))
            {
                ShowPage(WizardPages[0]);
            }
            RefreshState();
        }

        private void Navigate(int step, string which)
        {
            if (_selected == null || !_selected.RaiseButton(which)) return;
            var index = WizardPages.IndexOf(_selected) + step;
            if (index >= 0 && index < WizardPages.Count)
            {
                ShowPage(WizardPages[index]);
            }
        }

        private void ShowPage(WizardPage page)
        {
            if (page == null || page == _selected) return;
            var old = _selected;
            _selected = page;
            foreach (Control ctrl in Controls)
            {
                if (ctrl is WizardPage p) p.Visible = p == page;
            }
            page.BringToFront();
            RefreshState();
            page.RaiseAfterPageDisplayed(new WizardPageChangeEventArgs(page, old));
        }

        /// <summary>
        /// 按当前页刷新标题与按钮状态
        /// </summary>
        internal void RefreshState()
        {
            var page = _selected;
            var index = page == null ? -1 : WizardPages.IndexOf(page);
            var last = index == WizardPages.Count - 1;
            _title.Text = page?.PageTitle ?? "";
            _description.Text = page?.PageDescription ?? "";
            _headerPicture.Image = page?.PageHeaderImage ?? HeaderImage;
            _back.Enabled = State(page?.BackButtonEnabled, index > 0);
            _next.Enabled = State(page?.NextButtonEnabled, index >= 0 && !last);
            _finish.Enabled = State(page?.FinishButtonEnabled, index >= 0 && last);
            _cancel.Enabled = State(page?.CancelButtonEnabled, page != null);
            _back.Visible = State(page?.BackButtonVisible, true);
            _cancel.Visible = State(page?.CancelButtonVisible, true);
        }

        private static bool State(eWizardButtonState? state, bool byDefault)
        {
            if (state == eWizardButtonState.True) return true;
            if (state == eWizardButtonState.False) return false;
            return byDefault;
        }

        private void LayoutChrome()
        {
            _description.Size = new Size(Math.Max(0, _header.Width - _description.Left - _headerPicture.Width - 8), _header.Height - _description.Top - 4);
            var x = _footer.Width - 8;
            foreach (var button in new[] { _cancel, _finish, _next, _back, _help })
            {
                if (button == _help && !_helpVisible) continue;
                x -= button.Width + 6;
                button.Location = new Point(x, 9);
            }
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            LayoutChrome();
        }
    }
}
