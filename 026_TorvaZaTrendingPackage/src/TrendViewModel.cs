/*
 * Exposes one read-only flag for the control's bindings, read from DevEnvironmentHelper on each
 * get; PropertyChanged is never raised.
 */
using TorvaZa.TrendingPackage.Helpers;
using System.ComponentModel;

namespace TorvaZa.TrendingPackage
{
    public class TrendViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsDevToolsVisible
        {
            get
            {
                return DevEnvironmentHelper.IsDevToolsButtonVisible();
            }
        }
    }
}
