using System.Threading;
using TORLELIX.Communication.Scanner;
using TORLELIX.ModelInterface.Comms;
using Xunit;

namespace TorlelixPipe.Tests
{
    /// <summary>
    /// The scan manager (242) runs each task on its own thread at the task's rate.
    /// </summary>
    public class ScanManagerRegressionTests
    {
        /// <summary>A task whose first run fails, as a read from a device that went away does.</summary>
        private sealed class FailsOnceTask : IScanItemTask
        {
            public int Runs;

            public string Name
            {
                get { return "FailsOnce"; }
            }

            public void Execute(object state)
            {
                if (Interlocked.Increment(ref Runs) == 1)
                {
                    throw new System.InvalidOperationException("device not reachable");
                }
            }
        }

        [Fact]
        public void TaskRunsAgainAfterARunThatThrew()
        {
            var task = new FailsOnceTask();
            using (var scanner = new ScanManager(null, 10))
            {
                scanner.AddTask(10, task, null);
                scanner.Start();
                for (int i = 0; i < 200 && Volatile.Read(ref task.Runs) < 3; i++)
                {
                    Thread.Sleep(25);
                }
            }
            Assert.True(task.Runs >= 3);
        }
    }
}
