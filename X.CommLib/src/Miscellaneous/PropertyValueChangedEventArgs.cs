using System;

namespace X.CommLib.Miscellaneous
{
    /// <summary>
    /// 属性值改变事件的参数
    /// </summary>
    public class PropertyValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// 改变的属性名
        /// </summary>
        public string PropertyName { get; set; }
    }
}
