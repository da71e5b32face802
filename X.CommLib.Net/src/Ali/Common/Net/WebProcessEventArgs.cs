using System;

namespace Ali.Common.Net
{
    /// <summary>
    /// 网页处理完成
    /// </summary>
    public delegate void WebProcessFinishedHandle(object sender, WebProcessEventArgs e);

    /// <summary>
    /// 网页处理完成的参数
    /// </summary>
    public class WebProcessEventArgs : EventArgs
    {
        /// <summary>
        /// 处理时发生的错误，成功时为 null
        /// </summary>
        public Exception Error { get; set; }

        /// <summary>
        /// 开始处理时传入的 tag
        /// </summary>
        public object Tag { get; set; }
    }
}
