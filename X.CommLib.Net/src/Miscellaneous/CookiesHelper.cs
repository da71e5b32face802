/*
 * Keeps a session as one "name=value; name=value" string and merges new cookies into it. The
 * string-to-string CombinCookies does the merging: it parses both strings, lets the later value
 * win and keeps first-seen order. The response overload gathers cookies from Set-Cookie headers
 * and HttpWebResponse.Cookies. The request overload takes those held in the request's
 * CookieContainer. Both then go through the string merge.
 */
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;

namespace X.CommLib.Net.Miscellaneous
{
    /// <summary>
    /// Cookie字符串("名=值; 名=值")的合并工具
    /// </summary>
    public static class CookiesHelper
    {
        // Set-Cookie头中每个cookie的"名=值"，属性(path、expires等)跟在分号后面，不会被匹配
        private static readonly Regex SetCookieRegex = new Regex(@"(?:^|,)\s*([^=;,\s]+)=([^;,]*)", RegexOptions.Compiled);

        /// <summary>
        /// 合并两个cookie字符串，同名cookie以新的为准
        /// </summary>
        public static string CombinCookies(string oldCookies, string newCookies)
        {
            var cookies = new Dictionary<string, string>();
            var names = new List<string>();
            // Old first, then new, so a repeated name takes the new value: old "a=1; b=2" and new
            // "b=3; c=4" give "a=1; b=3; c=4".
            foreach (var cookieString in new[] { oldCookies, newCookies })
            {
                if (string.IsNullOrEmpty(cookieString))
                {
                    continue;
                }
                foreach (var part in cookieString.Split(';'))
                {
                    var idx = part.IndexOf('=');
                    // Parts with no '=' or starting with '=', such as the empty tail after a final
                    // ';', are skipped.
                    if (idx <= 0)
                    {
                        continue;
                    }
                    // Names are trimmed and compared case-sensitively, so "A" and "a" stay
                    // separate cookies.
                    var name = part.Substring(0, idx).Trim();
                    if (!cookies.ContainsKey(name))
                    {
                        names.Add(name);
                    }
                    // Only the first '=' splits, so a value may itself contain '='.
                    cookies[name] = part.Substring(idx + 1).Trim();
                }
            }
            // names keeps first-seen order, so a replaced cookie keeps its original position.
            return string.Join("; ", names.ConvertAll(name => name + "=" + cookies[name]).ToArray());
        }

        /// <summary>
        /// 把服务器返回的cookie合并到原有cookie中
        /// </summary>
        public static string CombinCookies(WebResponse response, string cookies)
        {
            var newCookies = new List<string>();
            var headers = response.Headers.GetValues("Set-Cookie");
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    // Takes the name=value at the start and after each comma; attributes after
                    // ';', such as path or expires, are not matched, so "sid=ab; path=/" yields
                    // sid=ab.
                    foreach (Match match in SetCookieRegex.Matches(header))
                    {
                        newCookies.Add(match.Groups[1].Value + "=" + match.Groups[2].Value);
                    }
                }
            }
            var httpResponse = response as HttpWebResponse;
            if (httpResponse != null)
            {
                // A cookie can come from both sources; the merge keeps one entry per name, with
                // the value seen last.
                foreach (Cookie cookie in httpResponse.Cookies)
                {
                    newCookies.Add(cookie.Name + "=" + cookie.Value);
                }
            }
            return CombinCookies(cookies, string.Join("; ", newCookies.ToArray()));
        }

        /// <summary>
        /// 把请求的CookieContainer中收集的cookie(如自动跳转时收到的)合并到cookie中
        /// </summary>
        public static string CombinCookies(WebRequest request, string cookies)
        {
            var httpRequest = request as HttpWebRequest;
            if (httpRequest == null || httpRequest.CookieContainer == null)
            {
                // With no container, the cookies are still normalized by passing them through the
                // merge.
                return CombinCookies(string.Empty, cookies);
            }
            // Only cookies the container would send to the request's Address are taken; the
            // passed-in cookies are given as the newer side, so they win on name clashes.
            var containerCookies = httpRequest.CookieContainer.GetCookieHeader(httpRequest.Address);
            return CombinCookies(containerCookies, cookies);
        }
    }
}
