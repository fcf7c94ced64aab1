/*
 * Abstracts queuing a callback on a WPF dispatcher at a given priority, returning a Task.
 */
using System.Threading.Tasks;
using System.Windows.Threading;

namespace TorvaZa.TrendingPackage.Micro800
{
    public interface IDispatcherWrapper
    {
        Task BeginInvoke(DispatcherPriority priority, System.Action callback);
    }
}
