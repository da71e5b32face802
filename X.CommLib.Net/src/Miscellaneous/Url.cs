/*
 * Static helpers that resolve a redirect target against a base URI and convert between a
 * NameValueCollection and a URL query string, using UTF-8 unless another encoding is passed.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;

namespace X.CommLib.Net.Miscellaneous
{
    /// <summary>
    /// URL 工具
    /// </summary>
    public static class Url
    {
        /// <summary>
        /// 计算跳转地址，相对地址以原地址为基准
        /// </summary>
        public static Uri GetRedirectUri(Uri uri, string location)
        {
            return new Uri(uri, location);
        }

        /// <summary>
        /// 将querystring转为url可用的查询字符串，默认UTF8编码
        /// </summary>
        public static string JoinQueryString(NameValueCollection collection, Encoding encoding = null)
        {
            encoding = encoding ?? Encoding.UTF8;
            var parts = new string[collection.Count];
            for (var i = 0; i < collection.Count; i++)
            {
                // Keys and values are URL-encoded separately, so a space becomes "+";
                // collection[i] joins a key's several values with commas.
                parts[i] = HttpUtility.UrlEncode(collection.GetKey(i), encoding) + "=" + HttpUtility.UrlEncode(collection[i], encoding);
            }
            return string.Join("&", parts);
        }

        /// <summary>
        /// 从URL(或只有查询部分的字符串)中分析出QueryString，默认UTF8编码
        /// </summary>
        public static NameValueCollection ParseQueryString(string url, Encoding encoding = null)
        {
            var idx = url.IndexOf('?');
            // Only the text after the first '?' is parsed, and a string with no '?' is treated as
            // the query itself.
            var query = idx >= 0 ? url.Substring(idx + 1) : url;
            return HttpUtility.ParseQueryString(query, encoding ?? Encoding.UTF8);
        }
    }
}
