using System;

namespace X.CommLib.Net.IeWebControls
{
    /// <summary>
    /// IE控件导航事件的参数
    /// </summary>
    public class IeWebNavigateEventArgs : EventArgs
    {
        /// <summary>
        /// 导航的地址
        /// </summary>
        public Uri Url { get; set; }
    }
}
