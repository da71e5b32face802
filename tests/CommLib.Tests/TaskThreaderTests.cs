/*
 * Drives TaskThreader through start, cooperative stop, restart, repeated failure and forced stop,
 * watching its state-change and logging events. Each job receives a parameter object: its
 * Parameter value comes from the start call, and its NeedStop flag is raised by StopThreads.
 * WaitTime lets a job sleep while still noticing that flag. Results are gathered in concurrent
 * queues, because the job delegates run on worker threads.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using X.CommLib.Threader;
using Xunit;

namespace CommLib.Tests
{
    public class TaskThreaderTests
    {
        [Fact]
        public void StartsNThreadsOnTheParameterAndStopsThemOnRequest()
        {
            var seen = new ConcurrentQueue<string>();
            var states = new ConcurrentQueue<TaskThreaderState>();
            var threader = new TaskThreader<string>(p =>
            {
                seen.Enqueue(p.Parameter);
                TaskThreader<string>.WaitTime(60000, p); // ends early once NeedStop is set
            });
            threader.OnTaskThreaderStateChangedEvent += (s, e) => states.Enqueue(e.ThreadState);

            // Three threads each get the same parameter, so seen ends up with three "job" entries.
            threader.StartThreads("job", 3);
            Assert.True(SpinWait.SpinUntil(() => seen.Count == 3, 5000));
            Assert.Equal(TaskThreaderState.Running, threader.ThreadState);
            // A running threader refuses a second start instead of adding threads.
            Assert.Throws<NotSupportedException>(() => threader.StartThreads("again"));
            // A thread count of 0 is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => new TaskThreader<int>(p => { }).StartThreads(0, 0));

            var watch = Stopwatch.StartNew();
            threader.StopThreads();
            // This is far below the 60-second wait, so StopThreads returned because the jobs woke
            // on NeedStop, not because WaitTime ran out.
            Assert.True(watch.ElapsedMilliseconds < 3000, "the jobs saw NeedStop and returned");
            Assert.Equal(TaskThreaderState.Stopped, threader.ThreadState);
            // Only one Running and one Stopped event were raised for the three threads, not one
            // per thread.
            Assert.Equal(new List<TaskThreaderState> { TaskThreaderState.Running, TaskThreaderState.Stopped }, states.ToList());

            // A stopped threader starts again, with NeedStop cleared.
            threader.StartThreads("second", 1);
            Assert.True(SpinWait.SpinUntil(() => seen.Contains("second"), 5000));
            threader.StopThreads();
            // The order holds because "second" can only be enqueued after the restart, which
            // follows the first three entries.
            Assert.Equal(new[] { "job", "job", "job", "second" }, seen);
        }

        [Fact]
        public void RetriesAFailingJobUntilMaxErrorThenStopsAndLogsTheError()
        {
            var runs = 0;
            var logs = new ConcurrentQueue<LoggingEventArgs>();
            var stopped = new ManualResetEventSlim();
            var threader = new TaskThreader<int>(p =>
            {
                Interlocked.Increment(ref runs);
                throw new InvalidOperationException("连接断开");
            }, maxError: 2) { ErrorWaitTime = TimeSpan.FromSeconds(1) };
            threader.OnLoggingEvent += (s, e) => logs.Enqueue(e);
            threader.OnTaskThreaderStateChangedEvent += (s, e) =>
            {
                if (e.ThreadState == TaskThreaderState.Stopped) stopped.Set();
            };

            threader.StartThreads(0);
            // The threader stops on its own after the errors and raises Stopped with no
            // StopThreads call.
            Assert.True(stopped.Wait(10000));
            // runs is 2, so the job was not tried again after the second failure.
            Assert.Equal(2, runs);
            Assert.Contains(logs, e => e.Message.Contains("因发生2次错误，被中止工作") && e.Message.Contains("连接断开"));
            // An entry that carries the job's exception is an error entry (as LoggingEventArgs and
            // NormalLogginger rule), so LogHelper.WriteLog writes it at ERROR, not INFO.
            var withError = logs.Where(e => e.Error != null).ToList();
            Assert.NotEmpty(withError);
            Assert.All(withError, e => Assert.Equal(LoggingType.Error, e.Type));
        }

        [Fact]
        public void StopAbortsAJobThatIgnoresNeedStop()
        {
            var logs = new ConcurrentQueue<string>();
            var started = new ManualResetEventSlim();
            var threader = new TaskThreader<int>(p =>
            {
                started.Set();
                while (true) Thread.Sleep(50);
            });
            threader.OnLoggingEvent += (s, e) => logs.Enqueue(e.Message);

            threader.StartThreads(0, 1, null);
            Assert.True(started.Wait(5000));
            // The job never checks NeedStop, so once the 300 ms wait runs out the threader has to
            // force the thread to end.
            threader.StopThreads(waitTime: TimeSpan.FromMilliseconds(300));

            // IsRunning is polled, so the check does not depend on exactly when StopThreads
            // returns.
            Assert.True(SpinWait.SpinUntil(() => !threader.IsRunning, 5000));
            Assert.Contains(logs, m => m.Contains("被强制中止。强制中止"));
        }
    }
}
