/*
 * Checks one start-stop cycle of the multi-threaded worker. Five threads run a delegate that polls
 * NeedStop every half second, and the state must read Running right after the start. After ten
 * seconds, a synchronous stop must leave the state Stopped.
 */
using System.Threading;
using NUnit.Framework;
using X.CommLib.Threader;

namespace X.CommLib.Threader
{
    [TestFixture]
    public class TestTaskThreader
    {
        [Test]
        public void TestThreader()
        {
            TaskThreader<object> tthreader = new TaskThreader<object>((param) =>
                                                                          {
                                                                              while (!param.NeedStop)
                                                                              {
                                                                                  Thread.Sleep(500);
                                                                              }
                                                                          }, 0);
            // The empty handlers still cause the logging and state events to be raised during the
            // test.
            tthreader.OnLoggingEvent += (sender, e) =>
                                                {

                                                };

            tthreader.OnTaskThreaderStateChangedEvent += (sender, e) =>
                                                             {

                                                             };

            tthreader.StartThreads("你好", maxThreader: 5, state: ApartmentState.STA);
            Assert.IsTrue(tthreader.ThreadState == TaskThreaderState.Running);
            Thread.Sleep(10000);
            tthreader.StopThreads();
            // Stopped can be expected straight away because the synchronous stop joins every
            // thread, and a joined thread is no longer alive.
            Assert.IsTrue(tthreader.ThreadState == TaskThreaderState.Stopped);
        }
    }
}
