/*
 * Base class for fetching a web page asynchronously and handing its text to a subclass.
 * BeginRequest checks the state's address, builds an HTTP request, stores it on the state and
 * starts the asynchronous response. RespCallback later ends that request through the same state
 * object, reads the whole body line by line and passes the text to OnParseHtmlPage. Failures
 * inside the callback go to OnError rather than propagating, while setup failures in BeginRequest
 * are thrown straight to its caller.
 */
using System;
using System.Text;
using System.Net;
using System.IO;

namespace X.AliFaFa.Funcs.AliProduct
{
    public abstract class WebRequestHelper
    {

        /// <summary>
        /// Receives failures from the callback; state can be null here when the async state passed
        /// to the callback was not a WebRequestState.
        /// </summary>
        protected abstract void OnError(WebRequestState state, Exception error);

        protected abstract void OnParseHtmlPage(WebRequestState state, String webContext);

        protected void BeginRequest(WebRequestState state)
        {
            if (state == null || String.IsNullOrEmpty(state.Url))
            {
                throw new ApplicationException("没有设置访问地址");
            }

            System.Net.WebRequest webRequest =
                System.Net.WebRequest.Create(state.Url);
            // Only HTTP or HTTPS addresses produce an HttpWebRequest; any other scheme ends here
            // with an exception.
            HttpWebRequest httpRequest = webRequest as HttpWebRequest;
            if (httpRequest == null)
            {
                throw new ApplicationException(
                    "无法生成网页分析器类型，生成类型为" + webRequest.GetType());
            }

            httpRequest.KeepAlive = false;
            httpRequest.UserAgent = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.0; Mozilla/4.0(Compatible Mozilla/4.0(Compatible-EmbeddedWB 14.59 http://bsalsa.com/ EmbeddedWB- 14.59  from: http://bsalsa.com/ ; SLCC1; .NET CLR 2.0.50727; Media Center PC 5.0; CIBA )";
            // RespCallback needs this stored request to call EndGetResponse, so it must be set
            // before the asynchronous request starts.
            state.WebRequest = httpRequest;

            webRequest.BeginGetResponse(new AsyncCallback(RespCallback), state);
        }

        private void RespCallback(IAsyncResult asynchronousResult)
        {
            WebRequestState state = null;
            try
            {
                System.Text.StringBuilder infoHtml = new System.Text.StringBuilder(256);
                state = asynchronousResult.AsyncState as WebRequestState;
                if (state == null)
                {
                    throw new ApplicationException("无法获取页面内容");
                }
                using (System.Net.WebResponse webResponse = state.WebRequest.EndGetResponse(asynchronousResult))
                {
                    using (Stream stm = webResponse.GetResponseStream())
                    {
                        // The body is decoded with a fixed encoding chosen here, not the charset
                        // the response declares, and AppendLine rejoins the lines with the
                        // platform newline, adding one after the last line too.
                        using (StreamReader sr = new StreamReader(stm, System.Text.Encoding.GetEncoding(UInt16.MinValue)))
                        {
                            while (true)
                            {
                                // 读取多行文本 
                                String line = sr.ReadLine();
                                if (line == null)
                                {
                                    break;
                                }
                                infoHtml.AppendLine(line);
                            }

                            sr.Close();
                        }

                        stm.Close();
                    }

                    webResponse.Close();
                }

                OnParseHtmlPage(state, infoHtml.ToString());
            }
            catch (Exception e)
            {
                this.OnError(state, e);
            }
        }
    }
}
