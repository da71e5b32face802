/*
 * Defines an exception for HTML parsing failures that can also carry the HTML text being parsed.
 * The text is stored in HtmlContent and survives serialization: GetObjectData writes it and the
 * protected constructor reads it back.
 */
using System;
using System.Runtime.Serialization;

namespace X.CommLib.Net.Miscellaneous
{
    [Serializable]
    public class ParseHtmlException : Exception
    {
        public ParseHtmlException()
        {
        }


        public ParseHtmlException(string message)
            : base(message)
        {
        }


        public ParseHtmlException(string message, Exception inner)
            : base(message, inner)
        {
        }


        /// <summary>
        /// The HTML text goes into HtmlContent, and the inner exception is optional, so callers can
        /// attach content without a cause.
        /// </summary>
        public ParseHtmlException(string message, string content, Exception inner = null)
            : base(message, inner)
        {
            HtmlContent = content;
        }


        protected ParseHtmlException(
            SerializationInfo info,
            StreamingContext context) :
                base(info, context)
        {
            // Reads the same "HtmlContent" key that GetObjectData writes, so the two key strings
            // must stay identical.
            HtmlContent = info.GetString("HtmlContent");
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base call stores the message, inner exception and other standard state before
            // the extra value is added.
            base.GetObjectData(info, context);
            info.AddValue("HtmlContent", HtmlContent);
        }

        public string HtmlContent
        {
            get;
            set;
        }
    }
}
