using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    /// The dashboard's status card of a device of several drives: one status line a port, in
    /// port order.
    /// </summary>
    public class MultiDeviceStatusViewModel : NotifyPropertyChanged, IDeviceStatusViewModel
    {
        private readonly IMultiDeviceStatus m_status;

        public MultiDeviceStatusViewModel(IMultiDeviceStatus status)
        {
            m_status = status;
            m_status.PropertyChanged += (sender, e) =>
            {
                RaisePropertyChanged(nameof(Ports));
                RaisePropertyChanged(nameof(IsOnline));
            };
        }

        /// <summary>
        /// Null when the repository holds no status of several drives either.
        /// </summary>
        public static MultiDeviceStatusViewModel BuildMultiDeviceStatusViewModel(ModelRepository repository, Guid modalScope)
        {
            IMultiDeviceStatus status = repository.Get<IMultiDeviceStatus>();
            return status == null ? null : new MultiDeviceStatusViewModel(status);
        }

        public IEnumerable<IFeedbackStatusPort> Ports => m_status.PortDictionary.OrderBy(p => p.Key).Select(p => p.Value).ToList();

        public bool IsOnline => m_status.IsOnline;

        public void EnableUpdates() => m_status.EnableUpdates();

        public void DisableUpdates() => m_status.DisableUpdates();
    }
}
