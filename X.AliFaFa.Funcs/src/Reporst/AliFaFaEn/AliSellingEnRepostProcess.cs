/*
 * Refreshes a selling offer by posting a form to the offer list page with a WebRequestProcess and
 * reporting the outcome through OnRepostFinishedMethod. The class is marked Obsolete with error
 * set, so any code that names it fails to compile. The finish handler reads the result banner as
 * AliSellingEnPoster does, then tries to write the raw answer and its gzip-decompressed form to
 * files; a failure there is only logged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using X.AliFaFa.Funcs.WebRequestBase;
using Msg = X.AliFaFa.Funcs.WebRequestBase.WebrequestProcessEventArgs;
using System.IO.Compression;
using System.IO;
using X.AliFaFa.Funcs.Log;

namespace X.AliFaFa.Funcs.Reporst.AliFaFaEn
{
    /// <summary>
    /// 国际版阿里发发提交信息
    /// </summary>
    [Obsolete("国际版阿里发发提交信息", true)]
    public class AliSellingEnRepostProcess : AliProductRepostProcess
    {
        #region Methods

        /// <summary>
        /// Cookies from GetCookiesHead go in the request header; the id reaches the server only
        /// inside the posted body, and this instance is passed as the third argument of
        /// BeginProcess.
        /// </summary>
        protected override void BeginingReposte(int id)
        {
            var proc = new WebRequestProcess();
            proc.OnWebRequestProcessFinished
                += new WebRequestProcess.WebRequestProcessFinishedHandle(process_OnWebRequestProcessFinished);
            proc.CookieHeader = GetCookiesHead();
            string url = GetReposterUrl(id);
            proc.BeginProcess(url, GetRepostData(id), this);
        }

        
            
        /// <summary>
        /// Inflates gzip data into a new array, reading 1024 bytes at a time into a growing list;
        /// data that inflates to 2500 bytes takes three reads (1024, 1024, 452) before Read returns
        /// 0. Input that is not gzip makes GZipStream throw.
        /// </summary>
        private static byte[] DecompressFile(byte[] stream)
        {
            List<byte> result = new List<byte>(1024);
            using (var ms = new MemoryStream(stream))
            {
                using (GZipStream zip =
                    new GZipStream(ms, CompressionMode.Decompress))
                {
                    byte[] buffer = new byte[1024];
                    while (true)
                    {
                        int len = zip.Read(buffer, 0, buffer.Length);
                        if (len <= 0)
                        {
                            break;
                        }
                        for (int i = 0; i < len; i++)
                        {
                            result.Add(buffer[i]);
                        }
                    }
                    zip.Close();
                }
                ms.Close();
            }
            byte[] inflated = new byte[result.Count];
            result.CopyTo(inflated);
            return inflated;
        }

        /// <summary>
        /// Form-encoded body whose event_submit_do_repost field selects the repost action and whose
        /// last field is the id; it is encoded with the system's default ANSI code page, which
        /// GetEncoding(0) returns on .NET Framework.
        /// </summary>
        private static byte[] GetRepostData(int id)
        {
            string text = "action=selloffer%2Frepost_offer_action&currentPage=0&tabs=approved&event_submit_do_delete_offer_to_dustbin=&event_submit_do_allot_son_accounts=&event_submit_do_repost=anything&memseq=&id=" + id;
            return Encoding.GetEncoding(0).GetBytes(text);
        }

        /// <summary>
        /// Returns the same URL for every id.
        /// </summary>
        private static string GetReposterUrl(int id)
        {
            return "http://sh.vip.alibaba.com/product/selloffer/scrm/view_offer_list.htm?tabs=left";
        }
        #endregion

        #region Handlers

        /// <summary>
        /// The result starts with no Error, which means success. A failed request throws its own
        /// error, or a generic one when none is given, and so does a result banner other than
        /// successB; the catch below turns that into the failure message and Error.
        /// </summary>
        private void process_OnWebRequestProcessFinished(object sender, Msg e)
        {

            var result = new RepostProcessEventArgs()
            {
                ID = ProductId,
                BeginTime = BeginTime,
                EndTime = DateTime.Now,
            };
            try
            {
                if (e.Success == false)
                {
                    if (e.Error != null)
                    {
                        this.Log.Error("商品信息" + ProductId + "重发时网络通讯出现错误；" + e.Error.Message, e.Error);
                        throw e.Error;
                    }
                    else
                    {
                        this.Log.Error("商品信息" + ProductId + "重发时网络通讯出现错误；" + "未定义的错误");
                        throw new ApplicationException("网络通讯出现错误");
                    }
                }
                string content = WebRequestProcess.GetResponseString(e.Response);
                string message;
                if (MsBrowserEn.AliSellingEnPoster.GetReportResult(content, out message) == false)
                    throw new ApplicationException(message);
                result.Message = message;
                try
                {
                    string utf8Content = WebRequestProcess.GetResponseString(e.Response, Encoding.UTF8);
                    byte[] responseData = WebRequestProcess.GetResponseData(e.Response);
                    File.WriteAllBytes(@"C:\Users\devuser\Desktop\aa.txt", responseData);
                    // Treats the body as gzip; any other body throws.
                    byte[] inflatedData = DecompressFile(responseData);
                    File.WriteAllBytes(@"C:\Users\devuser\Desktop\aa2.txt", inflatedData);
                }
                catch (Exception err)
                {
                    // These copies of the answer only help to read it; failing to make them does
                    // not fail a repost the server accepted.
                    this.Log.Debug("保存重发返回内容失败，" + err.Message, err);
                }
            }
            catch (Exception err)
            {
                string msg = "商品信息" + ProductId + "重发失败";
                this.Log.Error(msg + "," + err.Message, err);
                result.Message = msg;
                result.Error = err;
            }

            OnRepostFinishedMethod(result);
        }
        #endregion
    }


}
