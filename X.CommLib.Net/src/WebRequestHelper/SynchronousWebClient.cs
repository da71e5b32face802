/*
 * Downloads a URL to a file on the calling thread, copying the response in 8 KB reads and raising
 * the progress event on that same thread. A report fires each time at least 64 KB have arrived
 * since the previous one, plus a final report unless the last one already covered every byte. An
 * empty body still gets one report. On any failure the partial file is deleted and the exception
 * is rethrown.
 */
using System;
using System.IO;
using System.Net;

namespace X.CommLib.Net.WebRequestHelper
{
    /// <summary>
    /// 同步下载文件，下载过程中在调用线程上报告进度
    /// </summary>
    public class SynchronousWebClient
    {
        /// <summary>
        /// 下载进度
        /// </summary>
        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(long bytesReceived, long totalBytesToReceive)
            {
                BytesReceived = bytesReceived;
                TotalBytesToReceive = totalBytesToReceive;
            }

            /// <summary>
            /// 已收到的字节数
            /// </summary>
            public long BytesReceived { get; private set; }

            /// <summary>
            /// 总字节数，服务器没有给出长度时为 -1
            /// </summary>
            public long TotalBytesToReceive { get; private set; }
        }

        /// <summary>
        /// 每收到 64K 和下载结束时引发
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> DownloadProgressChanged;

        /// <summary>
        /// 下载 url 到文件 file，完成后返回；出错时抛出异常并删除不完整的文件
        /// </summary>
        public void Download(string url, string file)
        {
            WebRequest request = WebRequest.Create(url);
            try
            {
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                using (FileStream output = File.Create(file))
                {
                    // ContentLength is -1 when the server gives no length, and handlers receive it
                    // unchanged.
                    long total = response.ContentLength;
                    long received = 0;
                    long reported = 0;
                    var buffer = new byte[8192];
                    int count;
                    while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, count);
                        received += count;
                        // 0x10000 is 64 KB, so with full 8 KB reads a report falls every eighth
                        // read, at 65536, 131072 and so on.
                        if (received - reported >= 0x10000)
                        {
                            reported = received;
                            OnProgress(received, total);
                        }
                    }
                    // The final report is skipped only when the last in-loop report already equals
                    // the total received, and a zero-byte download still reports 0.
                    if (reported != received || received == 0)
                    {
                        OnProgress(received, total);
                    }
                }
            }
            catch
            {
                // The using blocks have closed the file before this catch runs, so it can be
                // deleted.
                if (File.Exists(file))
                {
                    File.Delete(file);
                }
                throw;
            }
        }

        private void OnProgress(long received, long total)
        {
            // Copying the delegate to a local keeps a handler removed between the null check and
            // the call from causing a null invocation.
            EventHandler<ProgressChangedEventArgs> handler = DownloadProgressChanged;
            if (handler != null)
            {
                handler(this, new ProgressChangedEventArgs(received, total));
            }
        }
    }
}
