using System;

namespace X.CommLib.Logs
{
    /// <summary>
    /// 日志记录
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Performance", "CA1815:OverrideEqualsAndOperatorEqualsOnValueTypes")]
    public class Log
    {
        /// <summary>
        /// 日志类型
        /// </summary>
        public enum LogType
        {
            /// <summary>
            /// 普通信息
            /// </summary>
            Info,
            /// <summary>
            /// 异常
            /// </summary>
            Error,
            /// <summary>
            /// 调试信息
            /// </summary>
            Debug,
            /// <summary>
            /// 警告
            /// </summary>
            Warn,
            /// <summary>
            /// 灾难性的错误
            /// </summary>
            Fatal
        }

        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime Date { get; set; }
        /// <summary>
        /// 所在线程
        /// </summary>
        public int Thread { get; set; }
        /// <summary>
        /// 类型
        /// </summary>
        public LogType  Type { get; set; }
        /// <summary>
        /// 记录者
        /// </summary>
        public string  Writer { get; set; }
        /// <summary>
        /// 记录内容
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 返回字符串表达
        /// </summary>
        public override string ToString()
        {
            var tool = new Miscellaneous.ObjectDetailOutput(this);
            return tool.ToString();
        }

        /// <summary>
        /// 附加消息内容
        /// </summary>
        /// <param name="msg"></param>
        public void AttachMessage(string msg)
        {
            // Parts are joined with a newline. When Message is null, the result starts with a
            // newline. Example: "a" plus "b" gives "a", a newline, then "b".
            Message = string.Format("{0}{1}{2}", Message, Environment.NewLine, msg);
        }

        /// <summary>
        /// 转换为日志类型
        /// </summary>
        public static LogType ParseLogType(string value)
        {
            // Case-insensitive, so "ERROR" and "error" both give Error. An unknown name throws
            // ArgumentException.
            return (LogType)Enum.Parse(typeof(LogType), value, true);
        }
    }
}
