using X.CommLib.Threader;

namespace X.CommLib.Logs
{
    /// <summary>
    /// 执行工作的日志接口
    /// </summary>
    public interface IWorkLoggingInterface
    {
        /// <summary>
        /// 写日志触发事件
        /// </summary>
        event LoggingEventHandler OnLogginEvent;
    }
}
