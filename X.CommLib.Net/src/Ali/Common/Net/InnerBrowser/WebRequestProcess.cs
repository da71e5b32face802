/*
 * Requests a page directly through WebRequestCtrl and hands the still-open response to the caller
 * inside WebRequestProcessEventArgs. A failed result is closed and its stored exception rethrown.
 * A successful result passes ownership of the response to the caller, who must close it after
 * reading it, for example with GetResponseData.
 */
using System;
using System.Net;
using X.CommLib.Net.WebRequestHelper;

namespace Ali.Common.Net.InnerBrowser
{
    /// <summary>
    /// 一次请求的结果
    /// </summary>
    public class WebRequestProcessEventArgs : EventArgs
    {
        public WebRequestProcessEventArgs(WebResponse webResponse)
        {
            WebResponse = webResponse;
        }

        /// <summary>
        /// 服务器的响应，由调用方关闭
        /// </summary>
        public WebResponse WebResponse { get; private set; }
    }

    /// <summary>
    /// 不经浏览器直接请求网页，交给 WebRequestCtrl 完成
    /// </summary>
    public class WebRequestProcess
    {
        /// <summary>
        /// 请求网页（自动跳转），失败时抛出请求的异常
        /// </summary>
        /// <param name="url">请求URL</param>
        /// <param name="post">POST 数据，为 null 时使用 GET</param>
        public WebRequestProcessEventArgs GetResponse(string url, byte[] post)
        {
            WebRequestCtrl.WebRequestCtrlEventArgs result = WebRequestCtrl.GetResponse(url, post);
            if (!result.Success)
            {
                // Closing first releases what the failed result holds before its stored exception
                // is rethrown to the caller.
                result.Close();
                throw result.Error;
            }
            // 响应交给调用方关闭，不让原结果对象的终结器关闭它
            GC.SuppressFinalize(result);
            return new WebRequestProcessEventArgs(result.WebResponse);
        }

        /// <summary>
        /// 读取响应的全部数据
        /// </summary>
        public static byte[] GetResponseData(WebResponse response)
        {
            return WebRequestCtrl.GetResponseData(response);
        }
    }
}
