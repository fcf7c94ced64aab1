namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using LORLEVEX.DrivePresentationModels.PresentationModels;
    using LORLEVEX.PresentationModels.Models;
    using LORLEVEX.PresentationModels.Repository;
    using LORLEVEX.PresentationModels.ViewModels;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.EventAggregator;
    using LORLEVEX.Utilities.WPF;
    using LORLEVEX.WpfDriveViews.Properties;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;
    using System.Windows.Threading;

    /// <summary>
    /// Controls presentation state of view components for Status Events page in Drive Manager.
    /// </summary>
    public class StatusEventsViewModel : NotifyPropertyChanged, IStatusEventsViewModel
    {
        private IEventScopes m_eventScopes;
        private IDeviceStatusModel m_model;
        private ModelRepository m_repository;
        private ObservableCollection<IStatusEventPortCardViewModel> m_statusEventPortCardViewModels;
        private IStatusEventsHeaderViewModel m_statusEventsHeaderViewModel;
        private DispatcherTimer m_scrollBarTimer = new DispatcherTimer();
        private WeakEvent<EventArgs> m_scrollChangedEventArgs = new WeakEvent<EventArgs>();
        private WeakEvent<EventArgs> m_scrollbarStoppedEventArgs = new WeakEvent<EventArgs>();
        private Guid m_frameworkModalEventScope;

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusEventsViewModel"/> class.
        /// </summary>
        public StatusEventsViewModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusEventsViewModel"/> class.
        /// </summary>
        /// <param name="repository">ModelRepository</param>
        public StatusEventsViewModel(ModelRepository repository,  Guid frameworkModalEventScope)
        {
            // The timer is configured before any command exists, so the first scroll event already
            // uses the 500 ms interval and tick handler.
            SetupScrollbarTimer();

            m_repository = repository;
            m_eventScopes = repository.Get<IEventScopes>();
            m_frameworkModalEventScope = frameworkModalEventScope;
            m_model = repository.Get<IDeviceStatusModel>();
            m_statusEventPortCardViewModels = new ObservableCollection<IStatusEventPortCardViewModel>();
            m_statusEventsHeaderViewModel = new StatusEventsHeaderViewModel(m_repository);
            m_statusEventsHeaderViewModel.ViewModelChanged += StatusEventsHeaderViewModel_ViewModelChanged;
            // This subscription keeps the view model reachable from the model until it is removed;
            // no unsubscribe is shown.
            m_model.OnlineStateChanged += Model_OnlineStateChanged;

            DeviceStatusScrollChanged = new RelayCommand(DeviceStatusScrollChangedAction);
        }

        /// <summary>
        /// Scrollbar value changed command
        /// </summary>
        public ICommand DeviceStatusScrollChanged { get; private set; }

        /// <summary>
        /// Indicates whether a message banner to denote an empty port list should be visible in the view.
        /// </summary>
        public bool IsEmptyPortListMessageVisible => IsOnline && StatusEventPortCardViewModels.Count() == 0;

        /// <summary>
        /// Indicates whether the device is online.
        /// </summary>
        public bool IsOnline
        {
            get
            {
                return m_model.IsOnline;
            }
        }

        /// <summary>
        /// Indicates whether a message banner to denote an online state for the page should be visible.
        /// </summary>
        public bool IsPageOnlineMessageVisible => !IsOnline;

        /// <summary>
        /// Port card items that will be shown on the view.
        /// </summary>
        public ObservableCollection<IStatusEventPortCardViewModel> StatusEventPortCardViewModels
        {
            get
            {
                // Offline returns a new empty collection and leaves the cached cards untouched.
                if (!IsOnline)
                {
                    return new ObservableCollection<IStatusEventPortCardViewModel>();
                }

                // Each read reruns both filters and recreates every card, each card receiving this
                // instance.
                return MakePortCardList();
            }
        }

        /// <summary>
        /// Provides the model for the status events header.
        /// </summary>
        public IStatusEventsHeaderViewModel StatusEventsHeaderViewModel => m_statusEventsHeaderViewModel;

        /// <summary>
        /// Allows polling of a port for a specific status event type, if one exists.
        /// </summary>
        /// <param name="port">Status event port</param>
        /// <returns>True/False - true if port has specified status event.</returns>
        public bool HasStatusEventType(IStatusEventPort port)
        {
            // Uses FirstOrDefault only as an existence test; a port with no events of the selected
            // type yields null and so false.
            return port.StatusEventModels.FirstOrDefault(x => x.StatusEventType == StatusEventsHeaderViewModel.SelectedStatusEventType).IsNotNull();
        }

        /// <summary>
        /// Disables live updates for status events received from the inverter.
        /// </summary>
        public void DisableUpdates()
        {
            foreach (var port in m_model.StatusEventPorts)
            {
                port.DisableLiveUpdates();
            }
        }

        /// <summary>
        /// Returns a collection of Port Factory Information that has US_EVENT data for enabled ports.
        /// </summary>
        /// <param name="statusEventPorts">Port Factory Information, port and US_EVENT</param>
        /// <returns>Collection of Status Event Ports</returns>
        private IEnumerable<IStatusEventPort> GetFilteredStatusEventPorts(ObservableCollection<IStatusEventPort> statusEventPorts)
        {
            List<IStatusEventPort> statusEventPortList = new List<IStatusEventPort>();

            foreach (var port in m_model.StatusEventPorts)
            {
                statusEventPortList.Add(port);
            }

            // The port filter runs before the type filter; both only remove entries, so the order
            // does not change the result.
            statusEventPortList = ListFilterPort(statusEventPortList);
            statusEventPortList = ListFilterEventType(statusEventPortList);

            return statusEventPortList;
        }

        /// <summary>
        /// Return only the ports that have the selected status event type if a specific type is selected.
        /// </summary>
        /// <param name="statusEventPortList">List of Status Event Ports</param>
        /// <returns>Status Event Ports that match Faults or Warnings Status Events or both</returns>
        private List<IStatusEventPort> ListFilterEventType(List<IStatusEventPort> statusEventPortList)
        {
            string statusEventType = StatusEventsHeaderViewModel.SelectedStatusEventType;

            List<IStatusEventPort> filteredResult = new List<IStatusEventPort>();

            // Comparison is against the localised "all types" resource text, so the header must
            // store exactly that string for the unfiltered case.
            if (statusEventType != Resources.AllTypes)
            {
                foreach (var port in statusEventPortList)
                {
                    if (HasStatusEventType(port))
                    {
                        filteredResult.Add(port);
                    }
                }

                return filteredResult;
            }

            return statusEventPortList;
        }

        /// <summary>
        /// Return only the selected port if a specific port is selected.
        /// </summary>
        /// <param name="statusEventPortList">List of Status Event Ports</param>
        /// <returns>Status Event Ports that match the selected port</returns>
        private List<IStatusEventPort> ListFilterPort(List<IStatusEventPort> statusEventPortList)
        {
            int selectedPortNumber = StatusEventsHeaderViewModel.SelectedPort;

            // -1 means no port filter; any other value keeps only ports whose PortNumber matches.
            if (selectedPortNumber != -1)
            {
                return statusEventPortList.Where(x => x.PortNumber == selectedPortNumber).ToList();
            }

            return statusEventPortList;
        }

        /// <summary>
        /// Create port card models using the Status Events that match the filters set by the user.
        /// </summary>
        /// <returns>Port card view models to show on the screen.</returns>
        private ObservableCollection<IStatusEventPortCardViewModel> MakePortCardList()
        {
            m_statusEventPortCardViewModels.Clear();

            foreach (IStatusEventPort port in GetFilteredStatusEventPorts(m_model.StatusEventPorts))
            {
                m_statusEventPortCardViewModels.Add(new StatusEventPortCardViewModel(port, this, m_frameworkModalEventScope));
            }

            return m_statusEventPortCardViewModels;
        }

        /// <summary>
        /// Perform updates when online state changes.
        /// </summary>
        /// <param name="sender">Received event arg sender</param>
        /// <param name="e">Received event arg</param>
        private void Model_OnlineStateChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged(nameof(IsEmptyPortListMessageVisible));
            RaisePropertyChanged(nameof(IsOnline));
            RaisePropertyChanged(nameof(IsPageOnlineMessageVisible));
            RaisePropertyChanged(nameof(StatusEventPortCardViewModels));
        }

        /// <summary>
        /// Handle updates when a property change happens in StatusEventsHeaderViewModel
        /// </summary>
        /// <param name="sender">Event Arg Sender</param>
        /// <param name="e">Event Arg</param>
        private void StatusEventsHeaderViewModel_ViewModelChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged(nameof(StatusEventPortCardViewModels));
            RaisePropertyChanged(nameof(IsEmptyPortListMessageVisible));
        }

        /// <summary>
        /// ScrollBar Value Changed Action
        /// </summary>
        /// <param name="obj">Command param</param>
        private void DeviceStatusScrollChangedAction(object obj)
        {
            // Restarting the timer on every scroll event debounces it: ScrollbarStopped fires only
            // once scrolling has paused for 500 ms, e.g. ten events 100 ms apart give one
            // notification 500 ms after the last.
            if (m_scrollBarTimer.IsEnabled)
            {
                m_scrollBarTimer.Stop();
            }

            m_scrollBarTimer.Start();
        }

        /// <summary>
        /// ScrollBar Discrete events
        /// </summary>
        public event EventHandler<EventArgs> ScrollbarStopped
        {
            // Handlers are kept through WeakEvent, so subscribers are not kept alive by this view
            // model.
            add { m_scrollbarStoppedEventArgs.Add(value); }
            remove { m_scrollbarStoppedEventArgs.Remove(value); }
        }

        /// <summary>
        /// Enables live updates for status events received from the inverter.
        /// </summary>
        public void EnableUpdates()
        {
            foreach (var port in m_model.StatusEventPorts)
            {
                port.EnableLiveUpdates();
            }
        }

        /// <summary>
        /// Setup ScrollbarTimer
        /// </summary>
        private void SetupScrollbarTimer()
        {
            m_scrollBarTimer.Interval = TimeSpan.FromMilliseconds(500);
            m_scrollBarTimer.Tick += ScrollbarStoppedMovingAction;
        }

        /// <summary>
        /// User has stopped moving scrollbar
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Args</param>
        private void ScrollbarStoppedMovingAction(object sender, EventArgs e)
        {
            // Stopping first makes the timer one-shot; without it the event would repeat every 500
            // ms while idle.
            m_scrollBarTimer.Stop();

            // Subscribers receive null event args, not EventArgs.Empty.
            m_scrollbarStoppedEventArgs.Invoke(this, null);
        }
    }
}
