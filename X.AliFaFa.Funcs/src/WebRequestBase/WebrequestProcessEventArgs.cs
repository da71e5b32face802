/*
 * Carries one asynchronous request's outcome: the caller's tag, the target URI and the response.
 * Success is true exactly when Error is null.
 */
using System;
using System.Net;

namespace X.AliFaFa.Funcs.WebRequestBase
{
    public class WebrequestProcessEventArgs : EventArgs
    {
        public Boolean Success
        {
            get { return Error == null; }
        }

        public Exception Error { get; set; }

        public Object Tag { get; set; }

        public Uri Uri { get; set; }

        public WebResponse Response { get; set; }
    }
}
