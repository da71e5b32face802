/*
 * Bundles the request, its URI and the caller's tag so BeginProcess can pass them through
 * BeginGetResponse to the completion callback.
 */
using System;
using System.Net;

namespace X.AliFaFa.Funcs.WebRequestBase
{
    public class WebrequestProcessState
    {
        /// <summary>
        /// 请求信息
        /// </summary>
        public Uri Uri { get; set; }

        /// <summary>
        /// 网页请求
        /// </summary>
        public HttpWebRequest WebRequest { get; set; }

        /// <summary>
        /// 请求TAG
        /// </summary>
        public Object Tag { get; set; }
    }
}
