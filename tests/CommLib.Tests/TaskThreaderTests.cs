using System.Threading;
using X.CommLib.Threader;
using Xunit;

namespace CommLib.Tests
{
    public class TaskThreaderTests
    {
        [Fact]
        public void StartsThreadsAndStopsThem()
        {
            var calls = 0;
            var threader = new TaskThreader<string>(p =>
            {
                Interlocked.Increment(ref calls);
                Assert.Equal("job", p.Parameter);
                TaskThreader<string>.WaitTime(50, p);
            });
            threader.StartThreads("job", 3);
            Thread.Sleep(300);
            threader.StopThreads();
            Assert.True(calls >= 3);
        }
    }
}
