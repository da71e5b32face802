/*
 * Event arguments carrying an integer ID, a class name and an optional error; success is not
 * stored separately.
 */
using System;

namespace X.AliFaFa.Funcs.AliProduct
{
    /// <summary>
    /// 用于通知类上传相关事件的参数类
    /// <para>主要用于通知ID值，有些通知会有一个关联值</para>
    /// </summary>
    public class UpProductClassEventArgs : EventArgs
    {
        /// <summary>
        /// 产品小类, 也证做 Group
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 产品分类名
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// 无错完成为 true
        /// </summary>
        public bool Success
        {
            // True exactly when Error is null, so leaving Error unset reports success.
            get { return Error == null; }
        }
        /// <summary>
        /// 完成后，如果发生错误则 <see cref="Error"/>
        /// </summary>
        public Exception Error { get; set; }
    }
}
