namespace X.CommLib.Threader
{
    /// <summary>
    /// 任务线程的工作参数，所有工作线程共用一个实例
    /// </summary>
    /// <typeparam name="T">参数类型</typeparam>
    public class TaskThreaderWorkParameter<T>
    {
        /// <summary>
        /// 线程参数
        /// </summary>
        public T Parameter { get; set; }

        private volatile bool _needStop;

        /// <summary>
        /// 是否需要停止线程
        /// </summary>
        public bool NeedStop
        {
            get { return _needStop; }
            set { _needStop = value; }
        }
    }
}
