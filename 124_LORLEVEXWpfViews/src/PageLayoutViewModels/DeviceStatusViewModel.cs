using System;
using System.ComponentModel;
using System.Windows.Input;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfViews.Properties;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    /// The dashboard's status card of a single device: feedback with its units, status text and
    /// fault state of the repository's feedback status; fault details open the faults page.
    /// </summary>
    public class DeviceStatusViewModel : NotifyPropertyChanged, ISingleDeviceStatusViewModel
    {
        private readonly IFeedbackStatus m_status;

        public DeviceStatusViewModel(IFeedbackStatus status, Guid modalScope)
        {
            m_status = status;
            m_status.PropertyChanged += Status_PropertyChanged;
            FaultDetails = new RelayCommand(o => EventAggregatorSingleton.Instance.EventAggregator.Publish(
                new PageChangedEventArgs(modalScope) { PageName = Resources.FaultsPageName }));
        }

        /// <summary>
        /// Null when the repository holds no feedback status (a device of several drives).
        /// </summary>
        public static ISingleDeviceStatusViewModel BuildDeviceStatusViewModel(ModelRepository repository, Guid modalScope)
        {
            IFeedbackStatus status = repository.Get<IFeedbackStatus>();
            return status == null ? null : new DeviceStatusViewModel(status, modalScope);
        }

        public string Feedback
        {
            get { return string.IsNullOrEmpty(m_status.FeedbackUnits) ? m_status.FeedbackValue : m_status.FeedbackValue + " " + m_status.FeedbackUnits; }
        }

        public string Status => m_status.Status;

        public bool IsFaulted => m_status.IsFaulted;

        public ICommand FaultDetails { get; }

        public void EnableUpdates() => m_status.EnableUpdates();

        public void DisableUpdates() => m_status.DisableUpdates();

        private void Status_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(nameof(Feedback));
            RaisePropertyChanged(nameof(Status));
            RaisePropertyChanged(nameof(IsFaulted));
        }
    }
}
