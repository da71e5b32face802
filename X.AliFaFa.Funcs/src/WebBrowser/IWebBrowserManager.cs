using System;

namespace X.AliFaFa.Funcs.WebBrowser
{
    /// <summary>
    ///     真实浏览器管理接口
    /// </summary>
    public interface IWebBrowserManager
    {
        /// <summary>
        ///     启动的窗口数量
        /// </summary>
        Int32 BrowserCount { get; }

        /// <summary>
        ///     获取真实浏览器本体，阿里中国的最终反应堆。
        /// </summary>
        /// <returns>
        ///     返回真实浏览器本体，阿里中国的最终反应堆。
        /// </returns>
        Object MainBrowser();

        /// <summary>
        ///     隐藏浏览器窗口
        /// </summary>
        void HideWindow();

        /// <summary>
        ///     获取真实浏览器辅助对象.
        /// </summary>
        /// <param name="idx">Bro窗口序号.</param>
        /// <returns>真实浏览器辅助对象.</returns>
        Object GetBrowser(Int32 idx);

        /// <summary>
        /// 关闭管理器
        /// </summary>
        void CloseManager();
    }
}
