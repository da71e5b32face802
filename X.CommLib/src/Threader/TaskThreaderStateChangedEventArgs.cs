namespace X.CommLib.Threader
{
    /// <summary>
    /// Carries the new state and an optional message for OnTaskThreaderStateChangedEventHandler; it
    /// does not derive from EventArgs, so it cannot be used with generic EventHandler.
    /// </summary>
    public class TaskThreaderStateChangedEventArgs
    {
        /// <summary>
        /// 线程状态
        /// </summary>
        public TaskThreaderState ThreadState { get; set; }

        /// <summary>
        /// 消息
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// 初始化 X.CommLib.Threader.TaskThreaderStateChangedEventArgs 类的新实例。
        /// </summary>
        /// <param name="threadState">线程状态</param>
        /// <param name="message">消息</param>
        public TaskThreaderStateChangedEventArgs(TaskThreaderState threadState, string message)
        {
            // Properties stay settable, so a handler can change the state or message that later
            // handlers see.
            this.ThreadState = threadState;
            this.Message = message;
        }
    }
}
