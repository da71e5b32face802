/*
 * 替身：代替 csExWB（基于 IE 的浏览器控件）的事件参数和委托，只有调用方读取的成员。
 */
using System;

namespace csExWB
{
    public delegate void DocumentCompleteEventHandler(object sender, DocumentCompleteEventArgs e);

    /// <summary>
    /// 页面载入完成
    /// </summary>
    public class DocumentCompleteEventArgs : EventArgs
    {
        public DocumentCompleteEventArgs(object browser)
        {
            this.browser = browser;
        }

        /// <summary>
        /// 完成载入的浏览器对象，顶层页面时即控件的 WebbrowserObject
        /// </summary>
        public object browser;
    }

    public delegate void ScriptErrorEventHandler(object sender, ScriptErrorEventArgs e);

    /// <summary>
    /// 页面脚本出错
    /// </summary>
    public class ScriptErrorEventArgs : EventArgs
    {
        public ScriptErrorEventArgs(int errorCode, string errorMessage)
        {
            this.errorCode = errorCode;
            this.errorMessage = errorMessage;
        }

        public int errorCode;

        public string errorMessage;
    }
}
