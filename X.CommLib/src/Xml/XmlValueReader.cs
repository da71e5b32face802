/*
 * Reads typed values from an XML document by XPath, relative to a base node. The constructors load
 * a file or take a document or navigator, and when rootXPath is given they move to its first
 * match. The instance methods pass that base navigator to the static helpers, which all end in
 * ReadNodeValue for the lookup and type conversion.
 */
using System;
using System.Xml;
using System.Xml.XPath;

namespace X.CommLib.Xml
{
    /// <summary>
    /// 读取xml文件指定值的类
    /// </summary>
    public class XmlValueReader
    {
        /// <summary>
        /// 初始化XmlValueReader
        /// </summary>
        /// <param name="path">xml文件路径</param>
        /// <exception cref="System.Xml.XPath.XPathException"></exception>
        /// <exception cref="System.Exception"></exception>
        /// <exception cref="System.IO.IOException"></exception>
        public XmlValueReader(string path, string rootXPath = null)
            : this(LoadXmlDocument(path), rootXPath)
        {
        }

        /// <summary>
        /// A null or empty rootXPath keeps the navigator itself as the base. Otherwise only the
        /// first matching node is used, and every later XPath is evaluated relative to it.
        /// </summary>
        public XmlValueReader(XPathNavigator navigator, string rootXPath = null)
        {
            if (string.IsNullOrEmpty(rootXPath))
            {
                _navigator = navigator;
            }
            else
            {
                _navigator = navigator.SelectSingleNode(rootXPath);             
            }
        }

        /// <summary>
        /// 初始化XmlValueReader
        /// </summary>
        /// <param name="document">xml对象</param>
        /// <param name="rootXPath">起始的节点</param>
        public XmlValueReader(XmlDocument document, string rootXPath = null)
            : this(document.CreateNavigator(), rootXPath)
        {
        }

        private readonly XPathNavigator _navigator;

        public string ReadNodeString(string xpath, string defValue = "")
        {
            return ReadNodeString(_navigator, xpath, defValue);
        }

        public T ReadAttributeValue<T>(string node, string attr, T defaultValue = default(T))
        {
            return ReadAttributeValue(_navigator, node, attr, defaultValue);
        }

        public T ReadNodeValue<T>(string xpath, T defaultValue = default(T))
        {
            return ReadNodeValue(_navigator, xpath, defaultValue);
        }

        /// <summary>
        /// Loads the whole file eagerly, so load and parse errors surface from the path
        /// constructor.
        /// </summary>
        static XmlDocument LoadXmlDocument(string path)
        {
            var doc = new XmlDocument();
            doc.Load(path);
            return doc;
        }

        #region private methods

        static T Convert<T>(object obj)
        {
            // Convert.ChangeType uses the current culture for string input, so "8080" becomes 8080
            // for int; the result is then cast to T.
            return (T) System.Convert.ChangeType(obj, typeof(T));
        }

        #endregion

        #region 静态方法

        public static string ReadNodeString(XPathNavigator navigator, string xpath, string defValue = "")
        {
            return ReadNodeValue(navigator, xpath, defValue);
        }

        public static T ReadAttributeValue<T>(XPathNavigator navigator, string node, string attr, T defaultValue = default(T))
        {
            // Builds node/@attr, e.g. node "server" and attr "port" give "server/@port".
            return ReadNodeValue(navigator, string.Format("{0}/@{1}", node, attr), defaultValue);
        }

        public static T ReadNodeValue<T>(XPathNavigator navigator, string xpath, T defaultValue = default(T))
        {
            // Only a missing node returns the default. A node that exists but cannot be converted
            // throws instead, e.g. an empty value read as int.
            var node = navigator.SelectSingleNode(xpath);
            if (node == null)
                return defaultValue;

            string value = node.Value;
            object target;
            Type type = typeof(T);
            if (type == typeof(Version))
            {
                // Version and enum values get their own parsers rather than ChangeType. Enum.Parse
                // here is case-sensitive and also accepts numeric text.
                target = new Version(value);
            }
            else if (type.IsEnum)
            {
                target = Enum.Parse(type, value);
            }
            else if (type == typeof(DateTime))
            {
                // DateTime is read in XML schema form by the navigator rather than by
                // culture-based parsing.
                target = node.ValueAsDateTime;
            }
            else
            {
                // Other types pass the raw string to Convert, including string itself, which comes
                // back unchanged.
                target = value;
            }

            return Convert<T>(target);
        }

        #endregion
    }
}
