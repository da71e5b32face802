/*
 * Declares the contract that an embedded Internet Explorer browser control offers its callers. It
 * covers a navigation event, the MSHTML window and document objects, navigation with flags, target
 * frame, POST body and headers, lookup of native child window handles, running script, finding
 * elements and saving the page. It also inherits the members of IWorkLoggingInterface.
 */
using System;
using System.Drawing;
using X.CommLib.Logs;
using mshtml;

namespace X.CommLib.Net.IeWebControls
{
    #region IIeWebControl

    /// <summary>
    /// IE控件界面上需要的内容
    /// </summary>
    public interface IIeWebControl : IWorkLoggingInterface
    {
        event IeWebNavigateEventHandler OnIeWebControlNavigateEvent;

        //web
        IHTMLWindow2 HtmlWindow { get; }

        IHTMLDocument3 HtmlDocument3 { get; }

        IHTMLDocument2 HtmlDocument2 { get; }

        
        bool? Visible { get; set; }

        //HTML原始代码
        string HtmlSource { get; }
        string Url { get; }
        /// <summary>
        /// 当前浏览器是否已经被关闭
        /// </summary>
        bool IsClosed { get; }


        /// <summary>
        /// The optional arguments default to the Default flag, no target frame, no POST body and no
        /// extra headers, so Navigate(uri) alone is a plain load.
        /// </summary>
        void Navigate(Uri uri, ShDocVwIeWebControl.NaviagteFlage flages = ShDocVwIeWebControl.NaviagteFlage.Default, string targetFrameName = "",
            byte[] postData = null, string[] headers = null);

        IntPtr[] FindFlashWindowHandles();
        /// <summary>
        /// 查找符合条件的子控件
        /// </summary>
        /// <param name="className">类名</param>
        IntPtr[] FindSubWindowHandles(string className);
        void Close();
        /// <summary>
        /// 执行一段Js code
        /// </summary>
        /// <returns>执行结果</returns>
        object ExecJsScript(string script);

        IHTMLElement GetElementById(string id);

        IHTMLElement GetElementByPoint(int x, int y);

        void Save(string filePath);

        IHTMLElement[] GetElementByTagName(string tagName);

        Rectangle GetHtmlAbsoluteRectangle(IHTMLElement element);
    }

    #endregion

    public delegate void IeWebNavigateEventHandler(object sender, IeWebNavigateEventArgs e);
    
}
