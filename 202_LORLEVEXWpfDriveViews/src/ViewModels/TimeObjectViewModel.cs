/*
 * Exposes a device time page built on the time object model taken from the repository. The
 * current-time and clock-status child view models are created only if the device is online when
 * this view model is constructed. Otherwise they stay null, because nothing else assigns them.
 * IsOnline and the offline-message flag are read live from the model on each access and raise no
 * change notification here.
 */
using System;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.Views;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    public class TimeObjectViewModel : NotifyPropertyChanged, ITimeObjectViewModel
    {
        private IEventScopes m_eventScopes;
        private Guid m_frameworkModalEventScope;
        private ModelRepository m_repository;
        private ITimeObjectModel m_model;

        public IClockStatusViewModel ClockStatusVM { get; private set; }

        public ICurrentTimeViewModel CurrentTimeVM { get; private set; }

        public bool IsOnline
        {
            get
            {
                return m_model.IsOnline;
            }
        }

        public bool IsPageOfflineMessageVisible
        {
            get
            {
                return !IsOnline;
            }
        }

        public TimeObjectViewModel(ModelRepository repository, Guid frameworkModalEventScope)
        {
            m_repository = repository;
            m_eventScopes = repository.Get<IEventScopes>();
            m_frameworkModalEventScope = frameworkModalEventScope;
            m_model = repository.Get<ITimeObjectModel>();
            // Checked once here; a later change to online does not create the child view models.
            if (m_model.IsOnline)
            {
                this.CurrentTimeVM = new CurrentTimeViewModel(m_model.CurrentTimeModel, m_frameworkModalEventScope);
                this.ClockStatusVM = new ClockStatusViewModel(m_model.ClockStatusModel, m_frameworkModalEventScope);
            }
        }
    }
}
