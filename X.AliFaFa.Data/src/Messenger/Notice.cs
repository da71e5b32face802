using System;
using System.Drawing;

namespace X.AliFaFa.Data.Messenger
{
    /// <summary>
    /// 通知消息
    /// </summary>
    [Serializable]
    public class Notice
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 发布时间文字(按文字排序)
        /// </summary>
        public string DateTime { get; set; }

        /// <summary>
        /// 显示颜色
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// 是否置顶
        /// </summary>
        public bool Top { get; set; }

        /// <summary>
        /// 消息内容文件名(在消息目录中)
        /// </summary>
        public string FileID { get; set; }
    }
}
