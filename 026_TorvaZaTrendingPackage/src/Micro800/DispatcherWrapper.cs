/*
 * Wraps a WPF Dispatcher behind IDispatcherWrapper so callers can queue an action at a chosen
 * priority and await it as a Task.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using JetBrains.Annotations;

namespace TorvaZa.TrendingPackage.Micro800
{
    public class DispatcherWrapper : IDispatcherWrapper
    {
        private Dispatcher dispatcher;

        public DispatcherWrapper([NotNull] Dispatcher dispatcher)
        {
            this.dispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
        }

        public Task BeginInvoke([NotNull] DispatcherPriority priority, [NotNull] Action callback)
        {
            // The returned Task completes once the queued callback has run on the dispatcher's
            // thread.
            return dispatcher.BeginInvoke(priority, callback).Task;
        }
    }
}
