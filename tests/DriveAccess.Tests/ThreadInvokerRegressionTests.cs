using System;
using System.Threading;
using DALMELIO.DrvAPI;
using Xunit;

namespace DriveAccess.Tests
{
    /// <summary>The thread invoker that the diagram controls keep for the thread that made them,
    /// asked for a result on that same thread, as ShowDiagramButton.Initialize does.</summary>
    public class ThreadInvokerRegressionTests
    {
        [Fact]
        public void ResultComesBack_WhenInvokedOnTheInvokersOwnThread()
        {
            SynchronizationContext before = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            try
            {
                ThreadInvoker invoker = ThreadInvoker.Current;
                object result;

                Assert.True(invoker.TryThreadInvoke(new TimeSpan(0, 0, 5), new Func<bool>(() => true), out result, null));
                Assert.Equal(true, result);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(before);
            }
        }
    }
}
