/*
 * 替身：代替 IE 的页面元素对象（cEXWB.GetElementByID 返回的元素）。
 * 没有 DOM：元素按 id 在 cEXWB 当前的页面源码中查找（正则找 id="..." 的开始标签，再数同名标签
 * 找到对应的结束标签），每次读写都重新查找，所以插入的内容也看得到。
 * click()：有真实 href 的链接导航到 href，否则提交元素所在的表单（收集表单内的 input、
 * textarea、select 的值）。input 元素另外实现 mshtml.HTMLInputElement（value）。
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using IfacesEnumsStructsClasses;

namespace csExWB
{
    internal class HtmlElementStub : IfacesEnumsStructsClasses.IHTMLElement, mshtml.IHTMLElement
    {
        private static readonly Regex TagRegex = new Regex(@"<(/?)([a-zA-Z][\w:-]*)[^>]*>", RegexOptions.Singleline);

        private static readonly Regex VoidTags = new Regex("^(input|img|br|hr|meta|link|area|base|col|param)$", RegexOptions.IgnoreCase);

        protected readonly cEXWB Owner;

        private readonly string id;

        protected HtmlElementStub(cEXWB owner, string id)
        {
            Owner = owner;
            this.id = id;
        }

        /// <summary>
        /// 元素在源码中的位置：开始标签 [Start, TagEnd)，内容 [TagEnd, InnerEnd)，整个元素到 End
        /// </summary>
        protected struct Span
        {
            public int Start, TagEnd, InnerEnd, End;
            public string Tag, StartTag;
        }

        public static HtmlElementStub Find(cEXWB owner, string id)
        {
            Span span;
            if (!Locate(owner.DocumentSource, id, out span))
            {
                return null;
            }
            if (string.Compare(span.Tag, "input", true) == 0)
            {
                return new InputElementStub(owner, id);
            }
            return new HtmlElementStub(owner, id);
        }

        private static bool Locate(string html, string id, out Span span)
        {
            span = new Span();
            string escapedId = Regex.Escape(id);
            Match m = Regex.Match(html,
                @"<(?<tag>[a-zA-Z][\w:-]*)(?=[^>]*\sid\s*=\s*(?:""" + escapedId + @"""|'" + escapedId + @"'|" + escapedId + @"(?=[\s/>])))[^>]*>",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success)
            {
                return false;
            }
            span.Tag = m.Groups["tag"].Value;
            span.StartTag = m.Value;
            span.Start = m.Index;
            span.TagEnd = span.InnerEnd = span.End = m.Index + m.Length;
            if (VoidTags.IsMatch(span.Tag) || m.Value.EndsWith("/>"))
            {
                return true;
            }
            int depth = 1;
            for (Match t = TagRegex.Match(html, span.TagEnd); t.Success; t = t.NextMatch())
            {
                if (string.Compare(t.Groups[2].Value, span.Tag, true) != 0)
                {
                    continue;
                }
                depth += t.Groups[1].Value == "/" ? -1 : 1;
                if (depth == 0)
                {
                    span.InnerEnd = t.Index;
                    span.End = t.Index + t.Length;
                    break;
                }
            }
            return true;
        }

        protected Span Current()
        {
            Span span;
            // Once the id is gone from the source, every member throws. A browser's element object
            // stays usable after it is removed from the page.
            if (!Locate(Owner.DocumentSource, id, out span))
            {
                throw new InvalidOperationException("元素 " + id + " 已不在页面中");
            }
            return span;
        }

        /// <summary>
        /// 用 text 替换源码中 [from, to) 的部分
        /// </summary>
        protected void Replace(int from, int to, string text)
        {
            string html = Owner.DocumentSource;
            Owner.SetSource(html.Substring(0, from) + text + html.Substring(to));
        }

        internal static string GetAttribute(string startTag, string name)
        {
            Match m = Regex.Match(startTag,
                @"\s" + name + @"\s*=\s*(?:""(?<v>[^""]*)""|'(?<v>[^']*)'|(?<v>[^\s>]+))",
                RegexOptions.IgnoreCase);
            return m.Success ? HttpUtility.HtmlDecode(m.Groups["v"].Value) : null;
        }

        public string innerHTML
        {
            get
            {
                Span s = Current();
                return Owner.DocumentSource.Substring(s.TagEnd, s.InnerEnd - s.TagEnd);
            }
            set
            {
                Span s = Current();
                // The new text is spliced into the page source exactly as given. A browser parses
                // it, so its getter returns the serialized DOM rather than the raw string.
                Replace(s.TagEnd, s.InnerEnd, value);
            }
        }

        public void insertAdjacentHTML(string where, string html)
        {
            Span s = Current();
            switch (where.ToLowerInvariant())
            {
                case "beforebegin":
                    Replace(s.Start, s.Start, html);
                    break;
                case "afterbegin":
                    Replace(s.TagEnd, s.TagEnd, html);
                    break;
                case "beforeend":
                    Replace(s.InnerEnd, s.InnerEnd, html);
                    break;
                // Any value other than the three above, misspelt ones included, inserts after the
                // element. The DOM method rejects unknown positions instead.
                default:
                    Replace(s.End, s.End, html);
                    break;
            }
        }

        /// <summary>
        /// 链接导航到 href；否则提交所在的表单；都没有则什么也不做
        /// </summary>
        public void click()
        {
            Span s = Current();
            string html = Owner.DocumentSource;
            Uri baseUri = new Uri(Owner.LocationUrl);
            string href = GetAttribute(s.StartTag, "href");
            // No script runs: "#" and "javascript:" links fall through to the form search, and
            // onclick handlers are never fired, unlike a click in a browser.
            if (!string.IsNullOrEmpty(href) && !href.StartsWith("#")
                && !href.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
            {
                Owner.Navigate(new Uri(baseUri, href).AbsoluteUri, BrowserNavConstants.navNoReadFromCache);
                return;
            }

            // 所在表单：元素之前最后一个 <form，且二者之间没有 </form>
            int formStart = html.LastIndexOf("<form", s.Start, StringComparison.OrdinalIgnoreCase);
            if (formStart < 0 || html.IndexOf("</form", formStart, s.Start - formStart, StringComparison.OrdinalIgnoreCase) >= 0)
            {
                return;
            }
            int formTagEnd = html.IndexOf('>', formStart) + 1;
            int formEnd = html.IndexOf("</form", s.End, StringComparison.OrdinalIgnoreCase);
            if (formEnd < 0)
            {
                formEnd = html.Length;
            }
            string formTag = html.Substring(formStart, formTagEnd - formStart);
            string body = html.Substring(formTagEnd, formEnd - formTagEnd);
            string data = CollectFields(body, s.Start - formTagEnd);

            string action = GetAttribute(formTag, "action");
            Uri target = string.IsNullOrEmpty(action) ? baseUri : new Uri(baseUri, action);
            if (string.Compare(GetAttribute(formTag, "method"), "post", true) == 0)
            {
                Owner.Navigate(target.AbsoluteUri, BrowserNavConstants.navNoReadFromCache, data);
            }
            else
            {
                var builder = new UriBuilder(target) { Query = data };
                Owner.Navigate(builder.Uri.AbsoluteUri, BrowserNavConstants.navNoReadFromCache);
            }
        }

        /// <summary>
        /// 按浏览器提交表单的规则收集字段，clicked 为被点元素在 body 中的位置
        /// </summary>
        private string CollectFields(string body, int clicked)
        {
            var data = new StringBuilder();
            Encoding encoding = Owner.PageEncoding;
            Action<string, string> add = (name, value) =>
            {
                if (string.IsNullOrEmpty(name)) return;
                if (data.Length > 0) data.Append('&');
                data.Append(HttpUtility.UrlEncode(name, encoding)).Append('=')
                    .Append(HttpUtility.UrlEncode(value ?? string.Empty, encoding));
            };
            // There is no check for disabled controls, which browsers leave out of a submission. A
            // select always contributes only one option, even when it is marked multiple.
            foreach (Match m in Regex.Matches(body,
                @"<input\b[^>]*>|<textarea\b(?<a>[^>]*)>(?<text>.*?)</textarea>|<select\b(?<a>[^>]*)>(?<options>.*?)</select>",
                RegexOptions.IgnoreCase | RegexOptions.Singleline))
            {
                if (m.Value.StartsWith("<textarea", StringComparison.OrdinalIgnoreCase))
                {
                    add(GetAttribute(m.Groups["a"].Value, "name"), HttpUtility.HtmlDecode(m.Groups["text"].Value));
                    continue;
                }
                if (m.Value.StartsWith("<select", StringComparison.OrdinalIgnoreCase))
                {
                    MatchCollection options = Regex.Matches(m.Groups["options"].Value, @"<option\b[^>]*>([^<]*)",
                        RegexOptions.IgnoreCase);
                    Match chosen = null;
                    foreach (Match o in options)
                    {
                        if (chosen == null || Regex.IsMatch(o.Value, @"\sselected\b", RegexOptions.IgnoreCase)
                            && !Regex.IsMatch(chosen.Value, @"\sselected\b", RegexOptions.IgnoreCase))
                        {
                            chosen = o;
                        }
                    }
                    if (chosen != null)
                    {
                        add(GetAttribute(m.Groups["a"].Value, "name"),
                            GetAttribute(chosen.Value, "value") ?? HttpUtility.HtmlDecode(chosen.Groups[1].Value.Trim()));
                    }
                    continue;
                }
                string type = (GetAttribute(m.Value, "type") ?? "text").ToLowerInvariant();
                if (type == "checkbox" || type == "radio")
                {
                    if (!Regex.IsMatch(m.Value, @"\schecked\b", RegexOptions.IgnoreCase)) continue;
                    add(GetAttribute(m.Value, "name"), GetAttribute(m.Value, "value") ?? "on");
                    continue;
                }
                // A clicked image input is sent as a plain name=value pair. Browsers send the
                // click coordinates as name.x and name.y instead.
                if ((type == "submit" || type == "image" || type == "button" || type == "reset" || type == "file")
                    && m.Index != clicked)
                {
                    continue;
                }
                add(GetAttribute(m.Value, "name"), GetAttribute(m.Value, "value"));
            }
            return data.ToString();
        }
    }

    /// <summary>
    /// input 元素
    /// </summary>
    internal class InputElementStub : HtmlElementStub, mshtml.HTMLInputElement
    {
        public InputElementStub(cEXWB owner, string id)
            : base(owner, id)
        {
        }

        public string value
        {
            get { return GetAttribute(Current().StartTag, "value") ?? string.Empty; }
            // A browser keeps the current value separate from the value attribute. Here setting it
            // rewrites the attribute in the page source, so innerHTML of an enclosing element
            // shows it too.
            set
            {
                Span s = Current();
                string tag = Regex.Replace(s.StartTag, @"\svalue\s*=\s*(?:""[^""]*""|'[^']*'|[^\s>]+)", string.Empty,
                    RegexOptions.IgnoreCase);
                tag = tag.Insert(tag.Length - (tag.EndsWith("/>") ? 2 : 1),
                    " value=\"" + HttpUtility.HtmlAttributeEncode(value) + "\"");
                Replace(s.Start, s.TagEnd, tag);
            }
        }
    }
}
