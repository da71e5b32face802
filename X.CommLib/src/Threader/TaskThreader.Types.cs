namespace X.CommLib.Threader
{
    /// <summary>
    /// 任务线程状态
    /// </summary>
    public enum TaskThreaderState
    {
        /// <summary>
        /// 运行
        /// </summary>
        Running,
        /// <summary>
        /// 停止
        /// </summary>
        Stopped
    }

    /// <summary>
    /// 输出日志事件
    /// </summary>
    /// <param name="sender">事件的发送者</param>
    /// <param name="e">输出日志的参数s</param>
    public delegate void LoggingEventHandler(object sender, LoggingEventArgs e);

    /// <summary>
    /// 线程运行状态改变事件
    /// </summary>
    /// <param name="sender">事件的发送者</param>
    /// <param name="e">线程状态改变的参数</param>
    public delegate void OnTaskThreaderStateChangedEventHandler(object sender, TaskThreaderStateChangedEventArgs e);
}
