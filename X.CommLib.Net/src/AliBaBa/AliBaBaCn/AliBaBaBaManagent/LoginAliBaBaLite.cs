/*
 * Signs in to the Alibaba China site with an account name and password and returns the session
 * cookie string. LoginAlibaba first GETs the sign-in page to collect cookies and to see whether a
 * check-code image is shown. If one is shown, it downloads the image with the same cookies and
 * asks the UserInputCodeParser for the code. It then posts the form as UTF-8 and judges the result
 * page through ResultRegex and IsSuccess.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using X.CommLib.AliBaBa.Commons.UserCodes;
using X.CommLib.Net.WebRequestHelper;

namespace X.CommLib.AliBaBa.AliBaBaCn.AliBaBaBaManagent
{
    /// <summary>
    /// 登录阿里巴巴中文站
    /// </summary>
    public static class LoginAliBaBaLite
    {
        public const string SignInUrl = "http://login.china.alibaba.com/member/signin.htm";

        /// <summary>
        /// 登录页要求输入验证码时的验证码图片
        /// </summary>
        private static readonly Regex CheckCodeRegex = new Regex("<img id=\"checkCodeImg\" src=\"(?<Url>[^\"]+)\"",
            RegexOptions.IgnoreCase);

        /// <summary>
        /// 登录结果：class 为 success 表示成功，其余为失败，内容为提示信息
        /// </summary>
        public static readonly Regex ResultRegex = new Regex("<div class=\"signin-result (?<Type>\\w+)\">(?<Msg>.*?)</div>",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// ResultRegex 在结果页上的匹配是否表示登录成功
        /// </summary>
        public static bool IsSuccess(Match match)
        {
            // Type is compared ignoring case, so "Success" also counts; a failed match is never a
            // success.
            return match.Success && string.Compare(match.Groups["Type"].Value, "success", true) == 0;
        }

        /// <summary>
        /// 用账号及密码登录，成功时返回会话的 cookie 字符串，失败时抛出异常
        /// </summary>
        /// <param name="name">账号</param>
        /// <param name="pass">密码</param>
        /// <param name="codeParser">登录页要求输入验证码时，由它请用户输入</param>
        public static string LoginAlibaba(string name, string pass, UserInputCodeParser codeParser)
        {
            string cookies = string.Empty;
            // The login id also goes in the query of the first GET; a null name is sent as empty.
            string url = SignInUrl + "?loginId=" + HttpUtility.UrlEncode(name ?? string.Empty, Encoding.UTF8);
            // cookies starts empty and is passed by ref to every request, carrying the session
            // from the form page to the image download and the post.
            string page = WebRequestCtrl.GetWebContent(url, null, ref cookies);

            var post = new NameValueCollection { { "loginId", name }, { "password", pass } };
            Match code = CheckCodeRegex.Match(page);
            if (code.Success)
            {
                // The image src is HTML-decoded before the request, because an attribute value
                // writes & as &amp;.
                byte[] image = WebRequestCtrl.GetWebContentBuffer(HttpUtility.HtmlDecode(code.Groups["Url"].Value), null, ref cookies);
                string userCode = codeParser == null ? null : codeParser.GetUserCode(image);
                // A missing parser, a cancelled dialog and an empty entry all stop the login
                // before anything is posted.
                if (string.IsNullOrEmpty(userCode))
                {
                    throw new ApplicationException("登录失败，没有输入验证码");
                }
                post.Add("checkCode", userCode);
            }

            // The fields are joined and encoded as UTF-8, the same encoding used for the login id
            // in the first URL.
            byte[] data = WebRequestCtrl.BuildPostDatas(WebRequestCtrl.JoinQueryString(post, Encoding.UTF8), Encoding.UTF8);
            string result = WebRequestCtrl.GetWebContent(SignInUrl, data, ref cookies, 1);
            Match match = ResultRegex.Match(result);
            if (IsSuccess(match))
            {
                return cookies;
            }
            // On failure the site's message has its tags removed and entities decoded; if no
            // result block is found, a generic message is used instead.
            throw new ApplicationException("登录失败，" + (match.Success ? ManagePage.StripHtml(match.Groups["Msg"].Value) : "未知的登录结果"));
        }
    }
}
