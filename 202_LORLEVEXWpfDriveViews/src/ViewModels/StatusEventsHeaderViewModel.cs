/*
 * Builds the port and status event type filter lists for the status events page from the device
 * status model and tracks the user's choice in each. Both lists start with an "all" entry (port
 * key -1, the AllTypes text), and a selection that is null or not listed falls back to it.
 * Changing either selection raises ViewModelChanged so listeners can refilter; when the model's
 * port collection changes, both lists are rebuilt and the previous selections are restored where
 * still present.
 */
namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.Linq;
    using DrivePresentationModels.PresentationModels;
    using PresentationModels.Repository;
    using PresentationModels.ViewModels;
    using Properties;
    using Utilities;
    using Utilities.WPF;

    /// <summary>
    /// Provides header control that filters StatusEvents Ports based on the Port numbers in selection
    /// </summary>
    public class StatusEventsHeaderViewModel : NotifyPropertyChanged, IStatusEventsHeaderViewModel, IPropertyChangedViewModel, IComponentViewModel
    {
        private readonly ObservableCollection<KeyValuePair<int, string>> m_ports = new ObservableCollection<KeyValuePair<int, string>>();
        private readonly ObservableCollection<string> m_statusEventTypes = new ObservableCollection<string>();
        private int m_selectedPort;
        private string m_selectedStatusEventType;
        private IDeviceStatusModel m_statusEventsPresentationModel;

        /// <summary>
        /// Subscribers are kept in this WeakEvent, which the add and remove accessors of
        /// ViewModelChanged forward to.
        /// </summary>
        private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent<EventArgs>();

        /// <summary>
        /// Initializes a new instance of the StatusEventsHeaderViewModel class.
        /// Initial Port and Type selections that will be displayed
        /// </summary>
        public StatusEventsHeaderViewModel(ModelRepository repository)
        {
            m_statusEventsPresentationModel = repository.Get<IDeviceStatusModel>();
            // The lists are filled before the selections are set, because the setters check
            // membership; passing null selects the "all" entries without raising PropertyChanged.
            ResetPortsList();
            ResetTypesList();
            SetSelectedPort(null);
            SetSelectedStatusEventType(null);
            // Subscribed after the first build, so only later changes to the port collection
            // trigger a rebuild.
            m_statusEventsPresentationModel.StatusEventPorts.CollectionChanged += StatusEventModels_CollectionChanged;
            // Runs last so the reset tool receives the filled port list.
            SetResetDeviceTool(repository);
        }

        /// <summary>
        /// Event that filters the parameter event/status event list when the <see cref="SelectedPort"/> Port dropdown is changed 
        /// </summary>
        public event EventHandler<EventArgs> ViewModelChanged
        {
            add
            {
                m_viewModelChangedEventArgs.Add(value);
            }

            remove
            {
                m_viewModelChangedEventArgs.Remove(value);
            }
        }

        public ObservableCollection<KeyValuePair<int, string>> Ports
        {
            get
            {
                return m_ports;
            }
        }

        public int SelectedPort
        {
            get
            {
                return m_selectedPort;
            }

            set
            {
                // Assigning the current value does nothing; a new value goes through
                // SetSelectedPort, and ViewModelChanged fires even when that check falls back to
                // -1.
                if (value != m_selectedPort)
                {
                    SetSelectedPort(value);
                    m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public string SelectedStatusEventType
        {
            get
            {
                return m_selectedStatusEventType;
            }

            set
            {
                if (value != m_selectedStatusEventType)
                {
                    SetSelectedStatusEventType(value);
                    m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public ObservableCollection<string> StatusEventTypes
        {
            get
            {
                return m_statusEventTypes;
            }
        }

        public System.Windows.Controls.UserControl ResetDevice { get; set; }

        private bool IsPortNumberInList(int? value)
        {
            // Nullable comparison: a null value never matches any key.
            return Ports.Any(test => test.Key == value);
        }

        private bool IsTypeInList(string value)
        {
            return StatusEventTypes.Contains(value);
        }

        private void ResetPortsList()
        {
            m_ports.Clear();
            // Key -1 stands for all ports; each port then shows its number and name, e.g. port 2
            // named Comm gives "2 - Comm".
            m_ports.Add(new KeyValuePair<int, string>(-1, Resources.AllPorts));
            foreach (var statusEventPresentModel in m_statusEventsPresentationModel.StatusEventPorts)
            {
                m_ports.Add(new KeyValuePair<int, string>(statusEventPresentModel.PortNumber, statusEventPresentModel.PortNumber.ToString(CultureInfo.CurrentCulture) + " - " + statusEventPresentModel.PortName));
            }
        }

        private void ResetTypesList()
        {
            IEnumerable<IStatusEventModel> statusEvents = new List<IStatusEventModel>();
            foreach (var portPresModels in m_statusEventsPresentationModel.StatusEventPorts)
            {
                // Union merges the event models of every port, dropping models that compare equal.
                statusEvents = statusEvents.Union(portPresModels.StatusEventModels);
            }

            m_statusEventTypes.Clear();
            // Types are sorted, then duplicates are removed, and AllTypes goes first; e.g. events
            // of types Fault, Alarm, Fault give AllTypes, Alarm, Fault.
            m_statusEventTypes.AddRange(statusEvents.Select(x => x.StatusEventType).OrderBy(x => x).Distinct().ToList());
            m_statusEventTypes.Insert(0, Resources.AllTypes);
        }

        private void SetSelectedPort(int? value)
        {
            // A missing or unlisted port falls back to -1 without raising PropertyChanged; only an
            // accepted value notifies the view.
            if (value.IsNull() || !IsPortNumberInList(value))
            {
                m_selectedPort = -1;
            }
            else
            {
                m_selectedPort = value.Value;
                RaisePropertyChanged("SelectedPort");
            }
        }

        private void SetSelectedStatusEventType(string value)
        {
            // The same rule holds for types: null, empty or unlisted values fall back to AllTypes
            // without notification.
            if (string.IsNullOrEmpty(value) || !IsTypeInList(value))
            {
                m_selectedStatusEventType = Resources.AllTypes;
            }
            else
            {
                m_selectedStatusEventType = value;
                RaisePropertyChanged("SelectedStatusEventType");
            }
        }

        private void StatusEventModels_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The selections are saved first because the reset methods clear both lists; restoring
            // them here does not raise ViewModelChanged.
            var selectedPort = m_selectedPort;
            var selectedEvent = m_selectedStatusEventType;
            ResetPortsList();
            ResetTypesList();
            SetSelectedPort(selectedPort);
            SetSelectedStatusEventType(selectedEvent);
        }

        private void SetResetDeviceTool(ModelRepository repository)
        {
            // ToList hands the tool a copy of the ports as they are now, so later rebuilds of
            // m_ports do not reach it.
            IMultiTool model = new DrivePresentationModels.PresentationModels.ResetDeviceToolModel(m_ports.ToList(), repository);
            ResetDevice = new MultiToolView(model);
        }

    }
}
