/*
 * 替身：代替 csExWB（基于 IE 的浏览器控件）附带的 IfacesEnumsStructsClasses 命名空间，
 * 只有调用方用到的接口、枚举、结构和 WinApis 的缓存函数。
 * 这里没有 IE 的缓存：WinApis 看的是 cEXWB 替身记下的浏览历史（"Visited: " 加网址）。
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace IfacesEnumsStructsClasses
{
    /// <summary>
    /// 导航标志
    /// </summary>
    public enum BrowserNavConstants
    {
        /// <summary>
        /// 不从缓存读取（替身每次都重新请求）
        /// </summary>
        navNoReadFromCache = 0x4,
    }

    /// <summary>
    /// 页面元素
    /// </summary>
    public interface IHTMLElement
    {
        string innerHTML { get; }

        void click();

        void insertAdjacentHTML(string where, string html);
    }

    /// <summary>
    /// 页面文档
    /// </summary>
    public interface IHTMLDocument2
    {
        /// <summary>
        /// 当前网址的 Cookie，形如 "a=b; c=d"
        /// </summary>
        string cookie { get; }
    }

    /// <summary>
    /// 缓存项
    /// </summary>
    public struct INTERNET_CACHE_ENTRY_INFO
    {
        public string lpszSourceUrlName;
    }

    /// <summary>
    /// 缓存相关的 API
    /// </summary>
    public static class WinApis
    {
        /// <summary>
        /// 浏览历史，每项为 "Visited: " 加网址
        /// </summary>
        internal static readonly List<string> UrlCache = new List<string>();

        /// <summary>
        /// 找出与正则 pattern 相符的缓存项
        /// </summary>
        public static List<INTERNET_CACHE_ENTRY_INFO> FindUrlCacheEntries(string pattern)
        {
            var result = new List<INTERNET_CACHE_ENTRY_INFO>();
            lock (UrlCache)
            {
                foreach (string name in UrlCache)
                {
                    if (Regex.IsMatch(name, pattern, RegexOptions.IgnoreCase))
                    {
                        result.Add(new INTERNET_CACHE_ENTRY_INFO { lpszSourceUrlName = name });
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 删除缓存项，成功返回 1，没有该项返回 0
        /// </summary>
        public static int DeleteUrlCacheEntry(string lpszUrlName)
        {
            lock (UrlCache)
            {
                return UrlCache.Remove(lpszUrlName) ? 1 : 0;
            }
        }

        internal static void AddVisited(string url)
        {
            lock (UrlCache)
            {
                string name = "Visited: " + url;
                if (!UrlCache.Contains(name))
                {
                    UrlCache.Add(name);
                }
            }
        }
    }
}
