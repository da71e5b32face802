namespace X.CommLib.Net.IeWebControls
{
    /// <summary>
    /// IE(ShDocVw)浏览器控件
    /// </summary>
    public class ShDocVwIeWebControl
    {
        /// <summary>
        /// 导航标志
        /// </summary>
        public enum NaviagteFlage
        {
            /// <summary>
            /// 默认导航
            /// </summary>
            Default = 0
        }
    }
}
