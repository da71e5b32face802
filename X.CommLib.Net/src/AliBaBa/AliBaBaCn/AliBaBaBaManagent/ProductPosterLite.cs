/*
 * Reposts single offers in the Alibaba China back office using a logged-in cookie string. Repost
 * requests the repost URL for one id and keeps the returned cookies for the next call. Success is
 * decided by searching the page's note for the site's success text, so any other note, including
 * the daily-limit one, is reported as a failure with the note as its error.
 */
using System;
using X.CommLib.Net.WebRequestHelper;

namespace X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent
{
    /// <summary>
    /// 重发中文站的供应信息
    /// </summary>
    public class ProductPosterLite
    {
        /// <summary>
        /// 直接重发一条信息的地址，{0}为信息编号
        /// </summary>
        private const string RepostUrl =
            "http://china.alibaba.com/offer/manage.htm?tracelog=yui_main_offermanage&action=deal_my_offer&actionFlag=repostDirectlyFixFeature&dealType=repost&singleOperOfferId={0}";

        /// <summary>
        /// 重发结果
        /// </summary>
        public class RepostResult
        {
            /// <summary>
            /// 是否重发成功
            /// </summary>
            public bool Success { get; set; }

            /// <summary>
            /// 网站返回的提示信息
            /// </summary>
            public string Message { get; set; }

            /// <summary>
            /// 失败时的错误，成功时为 null
            /// </summary>
            public Exception Error { get; set; }
        }

        /// <param name="cookies">登录后的会话 cookie</param>
        public ProductPosterLite(string cookies)
        {
            // A null cookie string is stored as empty, so every request has a string to pass.
            Cookies = cookies ?? string.Empty;
        }

        /// <summary>
        /// 会话 cookie，随请求更新
        /// </summary>
        public string Cookies { get; private set; }

        /// <summary>
        /// 重发一条信息。网站的提示在 Message 中：成功为“您选择的信息重发成功”，
        /// 超过每日上限时含“累计已重发”及“重发上限”；网络错误时抛出异常
        /// </summary>
        /// <param name="id">信息编号</param>
        public RepostResult Repost(string id)
        {
            // A local copy is needed because a property cannot be passed by ref; the id is escaped
            // with EscapeDataString before going into the query, and a null id is sent as empty.
            string cookies = Cookies;
            // 重发不能重试，否则一次请求可能重发两次
            string html = WebRequestCtrl.GetWebContent(string.Format(RepostUrl, Uri.EscapeDataString(id ?? string.Empty)), null, ref cookies, 1);
            // Cookies is written back only after the request returns; an exception leaves the old
            // value.
            Cookies = cookies;
            // With no note on the page the fallback text is used, and because it lacks the success
            // text the result counts as a failure.
            string note = ManagePage.GetNote(html) ?? "未从服务器获得正确的返回值";
            bool success = note.IndexOf("您选择的信息重发成功", StringComparison.Ordinal) != -1;
            return new RepostResult
            {
                Success = success,
                Message = note,
                Error = success ? null : new ApplicationException(note)
            };
        }
    }
}
