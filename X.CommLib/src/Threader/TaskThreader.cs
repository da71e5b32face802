/*
 * Runs one delegate on several dedicated threads at once. All threads share a single
 * work-parameter object, and its NeedStop flag is the cooperative stop signal. StartThreads resets
 * that flag, stores the caller's value and starts the threads; each runs ThreadCore, which calls
 * the delegate, retries after failures with a pause, and gives up once the error limit is reached.
 * Every thread removes itself from the shared list as it ends, and the last one to leave raises
 * the Stopped event. StopThreads sets NeedStop, gives each thread a grace period, then aborts it,
 * while progress and failures go out through the logging event.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace X.CommLib.Threader
{
    /// <summary>
    /// 多线程工作器
    /// </summary>
    /// <typeparam name="T">参数</typeparam>
    public class TaskThreader<T>
    {
        /// <summary>
        /// 任务线程函数方法
        /// </summary>
        /// <param name="parameter">任务线程的参数</param>
        public delegate void TaskThreadFunc(TaskThreaderWorkParameter<T> parameter);

        #region 任务线程状态变化事件

        /// <summary>
        /// 任务线程状态变化事件
        /// </summary>
        public event OnTaskThreaderStateChangedEventHandler OnTaskThreaderStateChangedEvent;

        /// <summary>
        /// Raises the state event synchronously on the calling thread. That is the starting thread
        /// for Running and the last finishing worker for Stopped. With no subscribers it does
        /// nothing.
        /// </summary>
        public void SendTaskThreaderStateChangeEvent(TaskThreaderState state, string message)
        {
            if (OnTaskThreaderStateChangedEvent == null)
                return;

            OnTaskThreaderStateChangedEvent(this, new TaskThreaderStateChangedEventArgs(state, message));
        }

        #endregion

        #region 日志消息事件

        /// <summary>
        /// 发送日志事件
        /// </summary>
        public event LoggingEventHandler OnLoggingEvent;

        private void SendLoggingEvent(LoggingType loggingType, string message, Exception error = null)
        {
            if (OnLoggingEvent == null)
                return;

            OnLoggingEvent(this, new LoggingEventArgs(loggingType, message, error));
        }

        /// <summary>
        /// Chooses the level from the exception argument: a non-null error is logged as Error,
        /// otherwise as Log. Failure messages sent without an exception therefore still go out at
        /// Log level.
        /// </summary>
        private void SendLoggingEvent(string message, Exception error = null)
        {
            SendLoggingEvent(error == null ? LoggingType.Log : LoggingType.Error, message, error );
        }
        #endregion

        #region 多线程

        /// <summary>
        /// Holds the threads of the current run, and every access locks this list. A thread is
        /// removed only by its own ThreadIsStoped call, so an empty list means no run is in
        /// progress and StartThreads may start again.
        /// </summary>
        private readonly List<Thread> _threaders = new List<Thread>();

        /// <summary>
        /// One instance is handed to every worker, so all workers see the same Parameter value and
        /// the same NeedStop flag. It is reused across runs and reset by StartThreads.
        /// </summary>
        private readonly TaskThreaderWorkParameter<T> _workParameter = new TaskThreaderWorkParameter<T>();


        /// <summary>
        /// Error limit checked by ThreadNeedStop. A negative value retries forever, zero stops
        /// after the first failure, and n stops on the n-th failure.
        /// </summary>
        private readonly int _maxError;
        private readonly TaskThreadFunc _threadFunc;

        public TaskThreader(TaskThreadFunc threadFunc, int maxError = 0)
        {
            if (threadFunc == null)
                throw new ArgumentNullException("threadFunc");

            _threadFunc = threadFunc;
            _maxError = maxError;
        }


        /// <summary>
        /// True while any tracked thread is still alive. A thread that has ended but not yet
        /// removed itself already counts as not running here.
        /// </summary>
        public bool IsRunning
        {
            get
            {
                lock (_threaders)
                {
                    foreach (Thread thread in _threaders)
                    {
                        if (thread.IsAlive)
                            return true;
                    }

                    return false;
                }
            }
        }

        /// <summary>
        /// 当前运行状态
        /// </summary>
        public TaskThreaderState ThreadState
        {
            get
            {
                if (!IsRunning)
                    return TaskThreaderState.Stopped;
                return TaskThreaderState.Running;
            }
        }

        /// <summary>
        /// 指示线程多次发生错误后，线程等待的时间
        /// </summary>
        public TimeSpan ErrorWaitTime { get; set; }

        /// <summary>
        /// 线程名称，用于日志输出
        /// </summary>
        public string ThreadName { get; set; }


        /// <summary>
        /// 线程核心方法
        /// </summary>
        protected void ThreadCore(object parameter)
        {
            TaskThreaderWorkParameter<T> workParameter = (TaskThreaderWorkParameter<T>) parameter;

            // Builds the label used as the prefix of every log message from this thread, e.g.
            // ThreadName "Sync" on managed thread 7 gives "Sync(7)".
            string threadname = GetThreadName(Thread.CurrentThread.ManagedThreadId);
            SendThreadStartMessage(threadname);

            string lastMsg = string.Empty;
            int errcount = 0;
            try
            {
                // NeedStop is checked only before each attempt. Once the delegate is running, it
                // must poll parameter.NeedStop itself to stop early.
                while (!workParameter.NeedStop)
                {
                    try
                    {
                        _threadFunc(workParameter);
                        // A normal return ends the worker after a single call; the loop only
                        // repeats after a failure.
                        break; // 这里是正常的退出
                    }
                    catch (ThreadAbortException abortErr)
                    {
                        // An abort, such as the one StopThreads issues after its grace period, is
                        // logged and ends the loop. The runtime rethrows it when the catch is
                        // left, but the finally block still runs.
                        lastMsg = SendThreadAbortMessage(threadname, abortErr);
                        break; // 这里是线程abort后，需要退出
                    }
                    catch (Exception err)
                    {
                        // Each failure is logged at Error level first. The count then decides
                        // between giving up and pausing before a retry.
                        SendErrorMessage(threadname, err);
                        errcount++;
                        // Example with maxError 3: failures one and two pause and retry, while the
                        // third sets lastMsg and ends the thread.
                        if (ThreadNeedStop(errcount, _maxError))
                        {
                            lastMsg = SendErrorStopMessage(threadname, err, errcount);
                            break;
                        }
                        // The pause polls NeedStop, so a stop request during it ends the wait
                        // early and the while condition then exits.
                        SendErrorMessage(threadname, err, ErrorWaitTime, workParameter);
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including an abort, so the final message is sent and
                // the thread leaves _threaders. Without this step the Stopped event would never
                // fire and StartThreads would refuse to run again.
                SendQuiteMessage(threadname, lastMsg);
                ThreadIsStoped(Thread.CurrentThread);
            }
        }

        private string GetThreadName(int threadId)
        {
            // Falls back to the default name when ThreadName is null, e.g. thread id 12 gives
            // "工作线程(12)".
            return string.Format("{0}({1})", ThreadName ?? "工作线程", threadId);
        }

        /// <summary>
        /// 发送因发生错误过多，被中止工作信息
        /// </summary>
        private string SendErrorStopMessage(string threadname, Exception err, int errcount)
        {
            // The returned text becomes lastMsg, so SendQuiteMessage repeats it as the final
            // message instead of the completion notice.
            string msg = string.Format("{2}因发生{1}次错误，被中止工作，最后一次错误原因：{0}", err != null ? err.Message : "未知", errcount, threadname);
            SendLoggingEvent(msg);
            return msg;
        }

        /// <summary>
        /// 发送线程发生错误的提示信息，并暂停线程指定的时间
        /// </summary>
        private void SendErrorMessage(string threadname, Exception err, TimeSpan errorWaitTime, TaskThreaderWorkParameter<T> parameter)
        {
            // Convert.ToInt32 rounds to the nearest whole second with ties to even, so 2.5 s
            // becomes 2. Anything that rounds to zero or below becomes a 10-second pause, e.g. 0.4
            // s or the default TimeSpan.Zero of ErrorWaitTime.
            int sec = Convert.ToInt32(errorWaitTime.TotalSeconds);
            if (sec <= 0)
                sec = 10;
            string msg = string.Format("{2}因发生错误错误进行{1}秒暂停，错误原因：{0}", err != null ? err.Message : "未知", sec, threadname);
            SendLoggingEvent(msg);
            WaitTime(sec * 1000, parameter);
        }

        /// <summary>
        /// 发送线程过程中出现的错误消息
        /// </summary>
        private void SendErrorMessage(string threadname, Exception err)
        {
            // Sent with the exception attached, so this goes out at Error level, while the pause
            // and stop messages that follow go out as Log.
            string msg = string.Format("{0}发生错误，{1}", threadname, err != null ? err.Message : "未知");
            SendLoggingEvent(msg, err);
        }

        /// <summary>
        /// 是否线程需要停止工作
        /// </summary>
        private bool ThreadNeedStop(int errCount, int maxError)
        {
            // A negative limit disables the stop, so the thread retries until the delegate returns
            // normally or NeedStop is set.
            if (maxError < 0)
                return false;

            return errCount >= maxError;
        }

        /// <summary>
        /// 发送工作完成信息
        /// </summary>
        private void SendQuiteMessage(string threadName, string lastMsg)
        {
            // lastMsg is set only on an abort or after the error limit. An empty value means the
            // delegate returned normally or NeedStop ended the retry loop.
            string msg = string.IsNullOrEmpty(lastMsg) ? string.Format("{0}工作完成", threadName) : string.Format("{0}", lastMsg);
            SendLoggingEvent(msg);
        }

        private void SendThreadStartMessage(string threadName)
        {
            SendLoggingEvent(string.Format("{0}启动", threadName));
        }

        private string SendThreadAbortMessage(string threadName, ThreadAbortException err)
        {
            // StopThreads passes a string as the abort state, so that text is appended to the
            // notice. An Exception state contributes its Message, and a null state formats to an
            // empty string, which leaves just the notice.
            Exception innerError = err.ExceptionState as Exception;
            string innerMsg = innerError != null ? innerError.Message : string.Format("{0}", err.ExceptionState);

            string abortNotice = string.Format("{0}被强制中止。", threadName);
            string abortMsg = innerMsg.Length == 0 ? abortNotice : string.Format("{0}{1}", abortNotice, innerMsg);
            this.SendLoggingEvent(abortMsg, err);
            return abortMsg;
        }
        #endregion


        #region 工具方法

        /// <summary>
        /// 阻塞指定时间
        /// </summary>
        public static void WaitTime(int waitTime, TaskThreaderWorkParameter<T> parameter)
        {
            // The single millisecond value is used as both bounds, so the wait is fixed rather
            // than random.
            WaitTime(waitTime, waitTime, parameter);
        }

        /// <summary>
        /// 阻塞指定时间
        /// </summary>
        public static void WaitTime(TimeSpan waitTime, TaskThreaderWorkParameter<T> parameter)
        {
            WaitTime(waitTime, waitTime, parameter);
        }

        /// <summary>
        /// 阻塞指定时间
        /// </summary>
        /// <param name="minWaitTime">最小阻塞时长</param>
        /// <param name="maxWaitTime">最大阻塞时长</param>
        public static void WaitTime(TimeSpan minWaitTime, TimeSpan maxWaitTime, TaskThreaderWorkParameter<T> parameter)
        {
            // Bounds may be given in either order; they are swapped here.
            if (minWaitTime > maxWaitTime)
            {
                var temp = minWaitTime;
                minWaitTime = maxWaitTime;
                maxWaitTime = temp;
            }
            // Zero on both sides returns at once without checking NeedStop.
            if (minWaitTime == TimeSpan.Zero && maxWaitTime == TimeSpan.Zero)
                return;

            TimeSpan waitTime;
            if (minWaitTime == maxWaitTime)
            {
                waitTime = maxWaitTime;
            }
            else // 生成一个随机数
            {
                // A fresh seed per call from a Guid hash gives each caller its own sequence.
                // Example: min 1000 ms, max 3000 ms and NextDouble 0.25 give 1000 + 2000 × 0.25 =
                // 1500 ms.
                Random r = new Random(Guid.NewGuid().GetHashCode());
                waitTime = minWaitTime + TimeSpan.FromMilliseconds((maxWaitTime - minWaitTime).TotalMilliseconds*r.NextDouble());
            }

            DateTime endTime = DateTime.Now + waitTime;

            // 按0.5秒为间隔，检查线程是否需要停止
            while (DateTime.Now < endTime && !parameter.NeedStop)
            {
                // Sleeping in 500 ms steps means a stop is noticed within about half a second. The
                // wait can also overrun endTime by up to one step, e.g. a 1200 ms wait sleeps
                // three times for about 1500 ms.
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// 阻塞指定时间
        /// </summary>
        /// <param name="minTime">单位为毫秒</param>
        /// <param name="maxTime">单位为毫秒</param>
        public static void WaitTime(int minTime, int maxTime, TaskThreaderWorkParameter<T> parameter)
        {
            // Converts the millisecond bounds to TimeSpan and uses the shared implementation.
            WaitTime(TimeSpan.FromMilliseconds(minTime), TimeSpan.FromMilliseconds(maxTime), parameter);
        }

        #endregion

        #region 启动多线程

        /// <summary>
        /// Throws while a previous run still has threads in the list, or for a count of zero or
        /// less. The lock is held for the whole start loop, so a thread that ends at once blocks in
        /// ThreadIsStoped until it has been added, and its removal cannot be lost. A null state
        /// leaves the runtime's default apartment.
        /// </summary>
        public void StartThreads(T parameter, 
            int maxThreader = 1, 
            ApartmentState? state = ApartmentState.STA,
            bool isBackground = true)
        {
            lock (_threaders)
            {
                if (_threaders.Count > 0)
                    throw new NotSupportedException("当前工作线程正在运行，无法再次启动");

                if (maxThreader <= 0)
                    throw new ArgumentException("不能指定小于等于0的工作线程数", "maxThreader");
                
                // Reset before any thread starts, because a previous StopThreads leaves NeedStop
                // set and the new threads would otherwise exit at once.
                _workParameter.NeedStop = false;
                _workParameter.Parameter = parameter;

                for (int i = 0; i < maxThreader; i++)
                {
                    Thread newthread = new Thread(ThreadCore)
                    {
                        IsBackground = isBackground,
                    };
                    if (state != null)
                        newthread.SetApartmentState(state.Value);
                    newthread.Start(_workParameter);
                    _threaders.Add(newthread);
                }

                // Raised while the list lock is still held, after every requested thread has been
                // started.
                SendTaskThreaderStateChangeEvent(TaskThreaderState.Running, "工作启动");
            }
        }

        /// <summary>
        /// Called from each worker's finally block. Only the thread that empties the list reports
        /// Stopped, and the event is raised after the lock is released, so handlers run without it.
        /// </summary>
        private void ThreadIsStoped(Thread thread)
        {
            bool isStopState = false;
            lock (_threaders)
            {
                if (_threaders.Remove(thread))
                {
                    if (_threaders.Count == 0)
                    {
                        isStopState = true;
                    }
                }
            }

            if (isStopState)
            {
                SendTaskThreaderStateChangeEvent(TaskThreaderState.Stopped, "工作停止");
            }
        }

        public void Join()
        {
            List<Thread> list;
            lock (_threaders)
            {
                // Joins a snapshot rather than the locked list. Joining while holding the lock
                // would block finishing workers in ThreadIsStoped, and the joins would never
                // return.
                list = new List<Thread>(_threaders);    
            }
            while(list.Count > 0)
            {
                var thread = list[0];
                thread.Join();
                list.Remove(thread);
            }
        }

        /// <summary>
        /// Stops cooperatively first: NeedStop is set, then each thread from a snapshot gets up to
        /// waitTime (5 seconds when null) before being aborted. Threads are waited for one after
        /// another, so five stuck threads can take about 25 seconds. With asynchronous set, this
        /// runs on a thread-pool thread and the call returns at once.
        /// </summary>
        public void StopThreads(bool asynchronous = false, TimeSpan? waitTime = default(TimeSpan?))
        {
            WaitCallback callback = (param) =>
            {
                this._workParameter.NeedStop = true;

                List<Thread> list;
                lock (_threaders)
                {
                    list = new List<Thread>(_threaders);
                }
                // 线程进行中止的过程
                while (list.Count > 0)
                {
                    var thread = list[0];
                    list.RemoveAt(0);
                    var wait = waitTime ?? TimeSpan.FromSeconds(5);
                    if (thread.IsAlive)
                    {
                        if (!thread.Join(wait))
                        {
                            // This state string is appended to the abort message that
                            // SendThreadAbortMessage builds in the worker.
                            thread.Abort("强制中止");
                        }
                    }
                }
            };

            if (asynchronous)
            {
                ThreadPool.QueueUserWorkItem(callback);
            }
            else
            {
                callback(null);
            }
            
        }

        #endregion
    }
}
