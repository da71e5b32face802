using System.ComponentModel;

namespace X.CommLib.Threader
{
    /// <summary>
    /// 日志类型
    /// </summary>
    public enum LoggingType
    {
        /// <summary>
        /// 通用日志
        /// </summary>
        [Description("普通日志")]
        Log,
        /// <summary>
        /// 调试信息
        /// </summary>
        [Description("调试日志")]
        Debug,
        /// <summary>
        /// 错误日志
        /// </summary>
        [Description("错误日志")]
        Error,
        /// <summary>
        /// 警告日志
        /// </summary>
        [Description("警告日志")]
        Warn,
        /// <summary>
        /// 致命错误
        /// </summary>
        [Description("致命错误")]
        Fatal,
    }
}
