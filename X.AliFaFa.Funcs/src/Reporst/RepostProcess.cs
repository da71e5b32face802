/*
 * Reposts one product on the Chinese site through asynchronous web requests that carry the login
 * cookie. BeginingReposte requests the manage URL. Every response, including the response to any
 * follow-up request, arrives in process_OnWebRequestProcessFinished, which hands the page to
 * ParseReporstWebRequestString. That parser checks in turn for a success note, a confirmation page
 * that needs a second request, a notice block, and otherwise treats the page as unknown, throwing
 * for each failure. The finish event is raised through OnRepostFinishedMethod, with Error set on
 * failure. When a follow-up request has been started, the handler returns without raising the
 * event and waits for that response.
 */
using System;
using System.Text.RegularExpressions;
using X.AliFaFa.Funcs.WebRequestBase;
using log4net;
using X.AliFaFa.Funcs.LoginProcess;
using X.AliFaFa.Funcs.Log;

namespace X.AliFaFa.Funcs.Reporst
{
    [Obsolete("不再使用")]
    public class RepostProcess: AliProductRepostProcess
    {
        protected static Regex AlreadySentRepostRegex = new Regex("抱歉，这条信息今天刚重发过，请明天重试",
                                                                         RegexOptions.IgnoreCase |
                                                                         RegexOptions.Singleline);//今日已重发

        /// <summary>
        /// Captures the text of the content cell that follows the notice title cell, up to the
        /// first '&lt;'. GetReporstErrorMessage uses it to surface server notices.
        /// </summary>
        protected static Regex GetNotifyRegex = new Regex("class=\"tx_title\">重要通知</td>.*?<td.*? class=\"tx_content\">(?<Content>.*?)<",
                                                                 RegexOptions.IgnoreCase |
                                                                 RegexOptions.Multiline|
                                                                 RegexOptions.Singleline);
        /// <summary>
        /// Tried first by NeedReporstProduct; GetRepostRegex1 below, which matches the
        /// repost-without-changes button, is the fallback.
        /// </summary>
        protected static Regex GetRepostRegex = new Regex("<td.*?继续重发.*?</td>",
                                                                            RegexOptions.IgnoreCase |
                                                                            RegexOptions.Singleline);
        protected static Regex GetRepostRegex1 = new Regex("<input type=\"button\".*?不修改，重发该信息\"",
                                                                  RegexOptions.IgnoreCase |
                                                                  RegexOptions.Singleline);
        protected static Regex SuccessRepostRegex = new Regex("恭喜您，重发成功！",
                                                                         RegexOptions.IgnoreCase |
                                                                         RegexOptions.Singleline);

        /// <summary>
        /// 开始重发产品
        /// </summary>
        /// <param name="id"></param>
        protected override void BeginingReposte(int id)
        {
            var reqProcess = new WebRequestProcess();
            reqProcess.CookieHeader = LoginCnAliBaBaProcess.CookieString;
            // 10 * 1000 ms gives a 10 second timeout for this first request.
            reqProcess.Timeout = 10 * 1000;
            // Passing this as state ties the response to this process's ProductId and BeginTime in
            // the handler.
            reqProcess.OnWebRequestProcessFinished += process_OnWebRequestProcessFinished;

            var url = GetReposterUrl(id);
            reqProcess.BeginProcess(url, null, this);
        }

        /// <summary>
        /// 获取重发链接
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static string GetReposterUrl(int id)
        {
            // The product id goes into singleOperOfferId, e.g. id 42 gives a URL ending in
            // singleOperOfferId=42.
            return
                string.Format(
                    "http://china.alibaba.com/offer/manage.htm?tracelog=yui_main_offermanage&action=deal_my_offer&actionFlag=repostDirectlyFixFeature&dealType=repost&singleOperOfferId={0}",
                    id);
        }

        /// <summary>
        /// 执行重发请求.在这个请求里重发
        /// </summary>
        /// <param name="id"></param>
        /// <param name="url"></param>
        protected void RepostDirectly(string id, string url)
        {
            Log.Info("商品信息" + id + "进入重发阶段");

            var reqProcess = new WebRequestProcess();
            reqProcess.OnWebRequestProcessFinished += process_OnWebRequestProcessFinished;

            reqProcess.CookieHeader = LoginCnAliBaBaProcess.CookieString;

            var repostUrl = GetRepostDirectlyString(id, "");
            // This only starts the request. Its response returns to
            // process_OnWebRequestProcessFinished, so the log line after it marks the start, not
            // the result.
            reqProcess.BeginProcess(repostUrl,null, this);

            Log.Info("商品信息" + id + "重发阶段完成");
        }

        /// <summary>
        /// Builds a GET URL whose query carries the offer id and the doneUrl value exactly as
        /// given, with no URL encoding.
        /// </summary>
        public static string GetRepostDirectlyString(string id, string url)
        {
            var data = string.Format(
                "offerId={0}&type=repost&actionFlag=repostDirectlyFixFeature&edit=&tracelog=fb_repost_noaddproperty&doneUrl={1}"
                , id
                , url);
            return
                string.Format(
                    "http://china.alibaba.com/offer/deal_my_offer.htm?"+data);
        }

        /// <summary>
        /// Same query text as GetRepostDirectlyString, encoded as a request body by
        /// BuildeDefaultPostData.
        /// </summary>
        private static byte[] GetRepostDirectlyData(string id, string url)
        {
            var strData = string.Format("offerId={0}&type=repost&actionFlag=repostDirectlyFixFeature&edit=&tracelog=fb_repost_noaddproperty&doneUrl={1}"
                                        , id
                                        , url);
            return WebRequestProcess.BuildeDefaultPostData(strData);
        }

        /// <summary>
        /// 解析重发网页
        /// </summary>
        /// <param name="context"></param>
        /// <param name="id"></param>
        /// <param name="repostUrl"></param>
        /// <returns>true:找到了需要重发的信息.否则无需重发</returns>
        public static bool ParseReporstData(string context, out string id, out string repostUrl)
        {
            //<a href="javascript:repostDirectly(456136866)">暂不补充，继续重发</a>

            id = string.Empty;
            repostUrl = string.Empty;

            // Both the older link form and the newer onclick form are tried, digits only. For
            // example, onclick="repostDirectly(456136866)" yields id 456136866. With no id the
            // method returns false and both outputs stay empty.
            var match = Regex.Match(context, "<a href=\"javascript:repostDirectly\\((?<ProductID>\\d+)\\)\">暂不补充，继续重发</a>");
            if(match.Success)
            {
                id = match.Groups["ProductID"].Value;
            }

            if (string.IsNullOrEmpty(id)) //新版页面，老版本页面已经找不到了
            {

                match = Regex.Match(context, "onclick=\"repostDirectly\\((?<ProductID>\\d+)\\)\"");
                if (match.Success)
                {
                    id = match.Groups["ProductID"].Value;
                }
            }

            
            if(string.IsNullOrEmpty(id))
            {
                return false;
            }

            // Without Singleline the greedy capture stops at the line end, but it runs to the last
            // quote on that line.
            match = Regex.Match(context, "<input name=\"doneUrl\" type=hidden value=\"(?<Url>.*)\"");
            if(match.Success)
            {
                repostUrl = match.Groups["Url"].Value;
            }

            if (string.IsNullOrEmpty(repostUrl))
            {
                // When no doneUrl field is found, a fixed offer-management list URL is used, so a
                // found id always leads to true.
                repostUrl = "http://china.alibaba.com/offer/manage.htm?beginPage=1&showType=valid&pageSize=20&type=&tradeType=&isQueryPrice=N&keywords=";
            }
            return true;
        }

        /// <summary>
        /// 重发页.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected bool NeedRepostData(string context)
        {
            string id;
            string repostUrl;
            // Returns true only when a product id was found and the follow-up request started
            // without throwing. Errors while starting are logged and give false, which the caller
            // treats as an unresolved confirmation page.
            if (!ParseReporstData(context, out id, out repostUrl))
            {
                return false;

            }
            try
            {
                Log.Info($"信息{id}准备重发");
                RepostDirectly(id, repostUrl);
            }
            catch (Exception ex)
            {
                Log.Error($"信息:{id}准备重发时出错;" + ex.Message, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 是否已经重发成功.
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public static bool ReporstIsSuccess(string context)
        {
            // Looks only at the first note div. If its stripped text contains the success phrase,
            // the result is true. Any other non-blank text throws, as OverMaxPostItemException
            // when it mentions both the running total and the limit. A missing or blank note gives
            // false so the other checks can run.
            var match = Regex.Match(context, "wns_list_tab_note.*?>(?<Msg>.*?)</div>",
                                        RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (match.Success)
            {
                var noteText = WebRequestProcess.StripHTML(match.Groups["Msg"].Value);
                if (noteText.IndexOf("您选择的信息重发成功") != -1)
                {//您选择的信息重发成功
                    return true;
                }
                if (!string.IsNullOrEmpty(noteText.Trim()))
                {
                    if(noteText.IndexOf("累计已重发")!= -1 &&
                        noteText.IndexOf("重发上限") != -1)
                    {
                        throw new AliFaFaException.OverMaxPostItemException(noteText);
                    }
                    throw new ApplicationException(noteText);
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the trimmed, formatted notice text, or an empty string when there is no notice
        /// block.
        /// </summary>
        public static string GetReporstErrorMessage(string context)
        {
            var match = GetNotifyRegex.Match(context);
            if(match.Success)
            {
                var message = WebRequestProcess.FormatHtmlCode(match.Groups["Content"].Value);
                return message.Trim();
            }
            return string.Empty;
        }
        /// <summary>
        /// 判断是否是重发页面
        /// </summary>
        /// <param name="context"></param>
        /// <param name="message"> </param>
        /// <returns></returns>
        public static bool NeedReporstProduct(string context, out string message)
        {
            // Returns the whole matched HTML fragment in message, not just its text, so callers
            // format it before showing it.
            message = string.Empty;
            var match = GetRepostRegex.Match(context);
            if(!match.Success)
            {
                match = GetRepostRegex1.Match(context);
            }
            if (match.Success)
            {
                message = match.Value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 解析reporste返回的结果
        /// </summary>
        /// <param name="context"></param>
        public bool ParseReporstWebRequestString(string context)
        {
            // The order of checks matters: a success note wins even on a page that also holds a
            // repost prompt. A prompt returns false once a follow-up request has started. If none
            // could start, the prompt's formatted text is thrown, or the notice check runs when
            // that text is empty. ProcessUnknowPage throws, so an unrecognized page ends as an
            // AliWebException.
            context = context.Trim();
            if(ReporstIsSuccess(context))
            {
                return true;
            }

            string matchContext;
            if(NeedReporstProduct(context, out matchContext))
            {
                if (NeedRepostData(context))
                {
                    // False means the real result will come from the follow-up request's response.
                    return false;
                }
                else
                {
                    var msg = WebRequestProcess.FormatHtmlCode(matchContext);
                    if (!string.IsNullOrEmpty(msg))
                    {
                        throw new ApplicationException(msg);
                    }
                }
            }
            matchContext = GetReporstErrorMessage(context);
            if(!string.IsNullOrEmpty(matchContext))
            {
                throw new ApplicationException(matchContext);
            }

            ProcessUnknowPage(context);
            return false;
        }

        /// <summary>
        /// 未知页面.
        /// </summary>
        /// <param name="context"></param>
        public static void ProcessUnknowPage(string context)
        {
            // Saves the page source and throws an AliWebException whose message and WebLogID both
            // carry the saved log id.
            var webLogId = LogHelper.SaveWebSourceFile(context);

            var webEx = new AliWebException("未从服务器获得正确的返回值，扩展代码："+ webLogId);
            webEx.WebLogID = webLogId;
            throw webEx;
        }

        void process_OnWebRequestProcessFinished(object sender, WebrequestProcessEventArgs e)
        {
            // EndTime is taken when this response arrives, so CostTime covers the attempt from
            // BeginTime onward.
            var rpe = new RepostProcessEventArgs {ID = ProductId,BeginTime = BeginTime,EndTime = DateTime.Now};

            Log.Debug(ProductId+"返回结果");
            try
            {
                if (!e.Success)
                {
                    if (e.Error != null)
                    {
                        Log.Error($"商品信息{ProductId}重发时网络通讯出现错误；{e.Error.Message}", e.Error);
                        // Network failures are rethrown so the catch below reports them the same
                        // way as parse failures.
                        throw e.Error;
                    }
                    Log.Error($"商品信息{ProductId}重发时网络通讯出现错误；未定义的错误");
                    throw new ApplicationException("网络通讯出现错误");
                }

                
                var context = WebRequestProcess.GetResponseString(e.Response);
                if (ParseReporstWebRequestString(context))
                {//重发成功
                    var msg = $"商品信息{ProductId}重发成功";
                    Log.Info(msg);
                    rpe.Message = msg;
                }
                else
                {
                    // Returning here skips the finish event; the follow-up request's response will
                    // call this handler again.
                    return;
                }
            }
            catch (Exception ex)
            {
                var msg = $"商品信息{ProductId}重发失败";
                Log.Error(msg +","+ ex.Message, ex);
                rpe.Message = msg;
                rpe.Error = ex;
            }

            // Reached after success and after any caught failure, so each completed attempt raises
            // the finish event once.
            OnRepostFinishedMethod(rpe);
        }
    }

}
