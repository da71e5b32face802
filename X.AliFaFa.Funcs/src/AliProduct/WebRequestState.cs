/*
 * Groups a request's URL, its HttpWebRequest and a caller-defined Tag into one object: a plain bag
 * of settable properties with no behavior of its own.
 */
using System.Net;

namespace X.AliFaFa.Funcs.AliProduct
{
    public class WebRequestState
    {
        /// <summary>
        /// 请求的url地址
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// 发送请求的请求器
        /// </summary>
        public HttpWebRequest WebRequest { get; set; }
        /// <summary>
        /// 自定义参数
        /// </summary>
        public object Tag { get; set; }

        #region ctor

        public WebRequestState()
        {

        }
        #endregion
    }
}
