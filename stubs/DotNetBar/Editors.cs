// 代用品：DevComponents.Editors（DotNetBar 控件库的编辑器部分，商业库，无处可取）中的
// ComboItem、IntegerInput 与 DateTimeAdv.DateTimeInput，建在 Windows Forms 的同功能控件上。
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.Editors
{
    /// <summary>
    /// 组合框的条目
    /// </summary>
    public class ComboItem
    {
        public string Text { get; set; } = "";
        public object Tag { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// 整数输入框，值限定在 MinValue 与 MaxValue 之间
    /// </summary>
    public class IntegerInput : NumericUpDown
    {
        public IntegerInput()
        {
            Minimum = int.MinValue;
            Maximum = int.MaxValue;
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        /// <summary>
        /// ShowUpDown is only stored in this stub, so the NumericUpDown base always shows its spin
        /// buttons. DotNetBar's IntegerInput hides them when this is false.
        /// </summary>
        public bool ShowUpDown { get; set; }
        public InputButtonSettings ButtonFreeText { get; } = new InputButtonSettings();

        public new int Value
        {
            get { return (int)base.Value; }
            set { base.Value = Math.Max(Minimum, Math.Min(Maximum, value)); }
        }

        public int MinValue
        {
            get { return (int)Minimum; }
            set { Minimum = value; }
        }

        public int MaxValue
        {
            get { return (int)Maximum; }
            set { Maximum = value; }
        }
    }
}

namespace DevComponents.Editors.DateTimeAdv
{
    /// <summary>
    /// 日期时间输入框；ShowCheckBox 时的勾选状态即 LockUpdateChecked，变化时引发 LockUpdateChanged
    /// </summary>
    public class DateTimeInput : DateTimePicker, System.ComponentModel.ISupportInitialize
    {
        private eDateTimePickerFormat _format = eDateTimePickerFormat.Short;
        private bool _lastChecked;

        public DateTimeInput()
        {
            base.Format = DateTimePickerFormat.Short;
            _lastChecked = Checked;
        }

        public void BeginInit() { }
        public void EndInit() { }
        public new DateTime Value
        {
            get { return base.Value; }
            set { base.Value = value < MinDate ? MinDate.Date + value.TimeOfDay : value > MaxDate ? MaxDate : value; }
        }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
        /// <summary>
        /// AllowEmptyState is only stored in this stub, and the input can never be empty because
        /// DateTimePicker always holds a date. DotNetBar's DateTimeInput with this set can show no
        /// value.
        /// </summary>
        public bool AllowEmptyState { get; set; }
        public eInputFieldNavigation FieldNavigation { get; set; }
        public InputButtonSettings ButtonDropDown { get; } = new InputButtonSettings();
        public MonthCalendarItem MonthCalendar { get; } = new MonthCalendarItem();

        public new eDateTimePickerFormat Format
        {
            get { return _format; }
            set
            {
                _format = value;
                switch (value)
                {
                    case eDateTimePickerFormat.Long: base.Format = DateTimePickerFormat.Long; break;
                    case eDateTimePickerFormat.Custom: base.Format = DateTimePickerFormat.Custom; break;
                    case eDateTimePickerFormat.ShortTime:
                    case eDateTimePickerFormat.LongTime: base.Format = DateTimePickerFormat.Time; break;
                    default: base.Format = DateTimePickerFormat.Short; break;
                }
            }
        }

        public bool LockUpdateChecked
        {
            get { return Checked; }
            set { Checked = value; RaiseLockUpdate(); }
        }

        public event EventHandler LockUpdateChanged;
        public event DotNetBarManager.LocalizeStringEventHandler LocalizeString;

        protected override void OnMouseUp(MouseEventArgs mevent)
        {
            base.OnMouseUp(mevent);
            RaiseLockUpdate();
        }

        protected override void OnKeyUp(KeyEventArgs kevent)
        {
            base.OnKeyUp(kevent);
            RaiseLockUpdate();
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            base.OnValueChanged(eventargs);
            RaiseLockUpdate();
        }

        private void RaiseLockUpdate()
        {
            if (_lastChecked == Checked) return;
            _lastChecked = Checked;
            LockUpdateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// 下拉日历的设置（本代用品用 DateTimePicker 自带的日历，这些值只保存）
    /// </summary>
    public class MonthCalendarItem
    {
        public DateTime[] AnnuallyMarkedDates { get; set; }
        public DateTime[] MarkedDates { get; set; }
        public DateTime[] MonthlyMarkedDates { get; set; }
        public DayOfWeek[] WeeklyMarkedDays { get; set; }
        public DateTime DisplayMonth { get; set; }
        public bool ClearButtonVisible { get; set; }
        public bool TodayButtonVisible { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public ElementStyle CommandsBackgroundStyle { get; } = new ElementStyle();
        public ElementStyle NavigationBackgroundStyle { get; } = new ElementStyle();
    }
}
