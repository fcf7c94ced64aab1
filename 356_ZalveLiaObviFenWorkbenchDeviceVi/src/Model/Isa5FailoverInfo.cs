using System;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Workbench.Wpf;

namespace ZalveLia.ObviFen.Workbench.Model
{
    /// <summary>
    /// Data context of the failover page (FailoverSource): the configuration's failover status
    /// variables; the page tells it whether it is on screen and disposes it when unloaded.
    /// </summary>
    public class Isa5FailoverInfo : ObservableObject, IDisposable
    {
        private bool _isVisible;

        public Isa5FailoverInfo(IIsa5Configuration configuration)
        {
            Configuration = configuration;
        }

        public IIsa5Configuration Configuration { get; private set; }

        public IIsa5FailoverVariables Failover
        {
            get { return Configuration != null ? Configuration.Failover : null; }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (_isVisible != value)
                {
                    _isVisible = value;
                    NotifyPropertyChanged("IsVisible");
                }
            }
        }

        public void Dispose()
        {
            Configuration = null;
        }
    }
}
