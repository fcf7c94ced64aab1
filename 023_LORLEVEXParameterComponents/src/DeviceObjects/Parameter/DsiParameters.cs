using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.FileGroups;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.FileGroups;
using LORLEVEX.Model.DSI.Node;
using LORLEVEX.Model.DSI.Parameters;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.ParameterComponents.DeviceObjects.GroupInfo;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.CustomGroup;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.DeviceObjects.PortInfo;
using LORLEVEX.ParameterComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
    /// <summary>
    /// Represents the collection of parameters on the parameter screen.
    /// The collection can be read from any file/group in the drive.
    /// </summary>
    public class DsiParameters : NotifyPropertyChanged, ICustomParameters
    {
        #region Events and Event Handlers

        /// <summary>
        /// Fires when the model needs to be removed from the view
        /// </summary>
        public event EventHandler CloseModel;

        /// <summary>
        /// Ensures that the resource dictionaries for this library are loaded
        /// </summary>
        static DsiParameters()
        {
            AddResourcesDictionaries();
        }

        #endregion

        #region DsiParameters Private

        /// <summary>
        /// Adds the resources dictionaries for this library
        /// </summary>
        private static void AddResourcesDictionaries()
        {
            ApplicationResources.EnsureApplicationResources("LORLEVEX.AOP.Bridge");
        }

        /// <summary>
        /// Backing store for ParameterData, created when necessary
        /// </summary>
        private Lazy<IReadOnlyList<object>> m_collection;

        /// <summary>
        /// The drive that the parameters are being read from
        /// </summary>
        private IDsiNode m_node;

        /// <summary>
        /// reads the ports and reparents anything that needs to be changed
        /// </summary>
        private SingleUpdater m_portRefresh;

        /// <summary>
        /// reads the status of the ports and alert the UI about these statuses.
        /// </summary>
        private MultiUpdater m_statusRefresh;

        /// <summary>
        /// This is where we figure out what is shown and what is hidden
        /// </summary>
        /// <param name="data">the data being tested</param>
        /// <returns>the if the data should be displayed or not</returns>
        private bool ShouldDisplayParameterData(DsiParameterDataDisplay data)
        {
            // The text filter applies even when defaults are shown. Defaults, null values and
            // read-only parameters are only hidden when ShowDefault is false.
            if (!string.IsNullOrEmpty(Filter) && FilteredData(data) == false)
            {
                return false;
            }

            if (ShowDefault)
            {
                return true;
            }

            // A parameter with no value yet is treated as hidden, because it cannot be shown as
            // non-default.
            if (data.Value == null)
            {
                return false;
            }

            // Parameter is default, therefore remove it
            if (data.Value.IsDefault)
            {
                return false;
            }

            // Parameter isn't writebale, therefore remove it
            if (!data.Value.InstanceCanWrite)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The filter function on parameter name, this on the text the user enters in the combobox
        /// </summary>
        /// <param name="data">the data being tested</param>
        /// <returns>if the data should be shown </returns>
        private bool FilteredData(DsiParameterDataDisplay data)
        {
            var cultureInfo = CultureInfo.CurrentCulture;
            // The match is a case-insensitive substring search in the current culture. It is tried
            // on the port, number, name and units, and any hit keeps the row. For example, filter
            // "volt" matches units "Volts".
            var filterOnName = (cultureInfo.CompareInfo.IndexOf(Math2.ToLocalString(data.Port), m_filter, CompareOptions.IgnoreCase) >= 0) ||
                               (cultureInfo.CompareInfo.IndexOf(Math2.ToLocalString(data.Number), m_filter, CompareOptions.IgnoreCase) >= 0) ||
                               (cultureInfo.CompareInfo.IndexOf(data.Name, m_filter, CompareOptions.IgnoreCase) >= 0);

            return filterOnName || (cultureInfo.CompareInfo.IndexOf(data.Units, m_filter, CompareOptions.IgnoreCase) >= 0);
        }

        /// <summary>
        /// This is a cache of the parameter that are being viewed by the user
        /// This is so that the program does not need to go through a whole lookup process during the updated
        /// </summary>
        private Dictionary<IChangingData, DsiParameterDataDisplay> m_updateToViewModel =
            new Dictionary<IChangingData, DsiParameterDataDisplay>();

        /// <summary>
        /// Helps with the management of the list of ports and groups that are being used
        /// </summary>
        private StdDriveParameterListSelector m_listSelector = new StdDriveParameterListSelector();

        /// <summary>
        /// The reader that is responsible for updating the view with the value written in to the drive
        /// </summary>
        private MultiUpdater m_parameterReader;

        /// <summary>
        /// The range of visible parameters
        /// </summary>
        private Range<int> m_visibleParameters = new Range<int>(0, -1);

        /// <summary>
        /// The filter that is being set on the data
        /// </summary>
        private string m_filter;

        /// <summary>
        /// The command when show non default parameters is call by user on click
        /// </summary>
        private ICommand m_showNonDefaultParameters;

        /// <summary>
        /// Indicates custom group is selected or not
        /// </summary>
        private bool m_customGroupSelected;

        /// <summary>
        /// If keep old group
        /// </summary>
        private bool m_keepOldGroup = false;

        /// <summary>
        /// operation running
        /// </summary>
        private bool m_operationRunning;

        /// <summary>
        /// The owner which detects selected node changed event
        /// </summary>
        private IParametersHelper m_owner = null;

        /// <summary>
        /// The device owner which detects selected node changed event
        /// </summary>
        private IDeviceInput m_deviceOwner = null;

        /// <summary>
        /// Whether parameters with default values are shown
        /// </summary>
        private bool m_showDefault = true;


        #endregion

        #region Constructors

        /// <summary>
        /// DsiParameters
        /// </summary>
        /// <param name="node">The node</param>
        /// <param name="owner">The owner</param>
        public DsiParameters(IDsiNode node, IDeviceInput owner)
        {
            m_node = node;
            m_deviceOwner = owner;
            m_collection = new Lazy<IReadOnlyList<object>>(PopulateParameterCollection);
            m_portRefresh = SingleUpdater.Create(m_node.PortManagement, Timeout.InfiniteTimeSpan, PortsChanged);

            // So that if the last port reader fails, the next one gets to run before the other ports get cancelled
            m_portRefresh.CallbackData = CallbackData.OnlyChanged;

            m_parameterReader = new MultiUpdater(m_node);

            // Don't allow collisions between these 2 update sources
            m_parameterReader.CallbackData = CallbackData.OnlyChanged;

            // A zero interval means items are read again as soon as the previous read finishes.
            m_parameterReader.UpdateInterval = TimeSpan.Zero;
            m_parameterReader.MessagePriority = MessagePriority.Normal;
            m_parameterReader.Update += ParameterReader_Update;
            // The read-only state of the rows is refreshed whenever the drive's write permissions
            // are re-read.
            m_node.CanWriteRefreshed += UpdateBasedOnCanWriteRefresh;

            m_listSelector.PropertyChanged += ListSelector_PropertyChanged;

            // Setup the initial state of the information gathering
            UpdatePortList(null);
        }

        /// <summary>
        /// DsiParameters
        /// </summary>
        /// <param name="node">The node</param>
        /// <param name="owner">The owner</param>
        public DsiParameters(IDsiNode node, IParametersHelper owner)
        {
            m_node = node;
            m_owner = owner;
            m_collection = new Lazy<IReadOnlyList<object>>(PopulateParameterCollection);
            m_portRefresh = SingleUpdater.Create(m_node.PortManagement, Timeout.InfiniteTimeSpan, PortsChanged);

            // So that if the last port reader fails, the next one gets to run before the other ports get cancelled
            m_portRefresh.CallbackData = CallbackData.OnlyChanged;
            // Only this constructor watches port status. A status change is handled like a
            // can-write refresh.
            CreateStatusUpdater();
            m_parameterReader = new MultiUpdater(m_node);

            // Don't allow collisions between these 2 update sources
            m_parameterReader.CallbackData = CallbackData.OnlyChanged;

            m_parameterReader.UpdateInterval = TimeSpan.Zero;
            m_parameterReader.MessagePriority = MessagePriority.Normal;
            m_parameterReader.Update += ParameterReader_Update;
            m_node.CanWriteRefreshed += UpdateBasedOnCanWriteRefresh;

            m_listSelector.PropertyChanged += ListSelector_PropertyChanged;

            // Setup the initial state of the information gathering
            UpdatePortList(null);
        }

        /// <summary>
        /// Creates the status updater
        /// </summary>
        private void CreateStatusUpdater()
        {
            m_statusRefresh = new MultiUpdater(m_node);

            // Don't allow collisions between these 2 update sources
            m_statusRefresh.CallbackData = CallbackData.OnlyChanged;
            m_statusRefresh.Update += StatusUpdate;
            foreach (var port in m_node.Ports)
            {
                var controlIO = port.Value.ControlIo;
                // Ports without a common status are not watched.
                if (controlIO.CommonStatus.IsNotNull())
                {
                    m_statusRefresh.Items.Add(controlIO.CommonStatus);
                }
            }
        }

        private void StatusUpdate(object sender, UpdaterEventArgs e)
        {
            foreach (var update in e.CurrentUpdates)
            {
                // Any changed status refreshes every row, not just that port's rows.
                if (update.IsDataChanged)
                {
                    UpdateBasedOnCanWriteRefresh(this, EventArgs.Empty);
                }
            }
        }

        #endregion

        #region Properties


        /// <summary>
        /// This method is invoked to show all the parameters including the non-default value parameters
        /// </summary>
        public ICommand ShowNonDefaultParameters
        {
            get
            {
                return m_showNonDefaultParameters;
            }

            set
            {
                m_showNonDefaultParameters = value;
                RaisePropertyChanged(nameof(ShowNonDefaultParameters));
            }
        }

        /// <summary>
        /// Gets the list of port descriptions that are associated with this drive
        /// </summary>
        public List<Tuple<byte, string>> PortDescriptions
        {
            get
            {
                var ports = new List<Tuple<byte, string>>();
                foreach (var port in m_node.Ports)
                {
                    ports.Add(
                        new Tuple<byte, string>(
                            port.Key,
                            port.Value.DeviceInfo.FamilyText));
                }
                return ports;
            }
        }

        /// <summary>
        /// Gets a bool for the show default parameters flag
        /// </summary>
        public bool ShowDefault
        {
            get { return m_showDefault; }
            set
            {
                m_showDefault = value;
                RaisePropertyChanged(nameof(ShowDefault));
            }
        }

        /// <summary>
        /// Indicates the text that the user wants to filter the parameters on.
        /// </summary>
        public string Filter
        {
            get
            {
                return m_filter;
            }

            set
            {
                m_filter = value;
                UpdateSelectedGroupParameters();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not a custom group is selected
        /// </summary>
        public bool CustomGroupSelected
        {
            get
            {
                return m_customGroupSelected;
            }

            set
            {
                m_customGroupSelected = value;
                RaisePropertyChanged(nameof(CustomGroupSelected));
            }
        }

        /// <summary>
        /// Gets the custom group edit control if one exists
        /// </summary>
        public object CustomGroupEditControl { get; set; }

        #endregion

        #region Parameter Updating

        /// <summary>
        /// Called whenever the can write for the drive has been updated
        /// </summary>
        /// <param name="sender">The object that has raised the event</param>
        /// <param name="e">Arguments for this event</param>
        private void UpdateBasedOnCanWriteRefresh(object sender, EventArgs e)
        {
            // Empty collection never read
            if (m_collection.IsValueCreated)
            {
                // Ensure that only parameters that are available are displayed
                foreach (DsiParameterDataDisplay data in ParameterData)
                {
                    data.UpdateReadOnlyFromModel();
                }
            }
        }

        #endregion

        #region Quick Param Editor Additions

        /// <summary>
        /// Occurs when a parameter update is received from the drive
        /// </summary>
        /// <param name="sender">The object that has raised the event</param>
        /// <param name="e">Arguments for this event</param>
        private void ParameterReader_Update(object sender, UpdaterEventArgs e)
        {
            // This lock is shared with list rebuilding, so updates never touch a map that is being
            // cleared.
            lock (m_updateToViewModel)
            {
                foreach (var update in e.CurrentUpdates)
                {
                    DsiParameterDataDisplay value;
                    if (m_updateToViewModel.TryGetValue(update.ChangingData, out value))
                    {
                        value.UpdateFromModel();
                    }
                }
            }
        }

        #endregion

        #region Group Selection

        /// <summary>
        /// Occurs when properties changed on the list selector
        /// </summary>
        /// <param name="sender">The object that has raised the event</param>
        /// <param name="e">Arguments for this event</param>
        private void ListSelector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(StdDriveParameterListSelector.SelectedPort):
                    this.UpdateGroupList();
                    break;
                case nameof(StdDriveParameterListSelector.SelectedGroup):
                    UpdateSelectedGroupParameters();
                    break;
            }
        }

        /// <summary>
        /// UpdatePortsChangedAsync
        /// </summary>
        /// <param name="updateInfo">The update info</param>
        /// <returns>ConfiguredTaskAwaitable Result</returns>
        private ConfiguredTaskAwaitable<Result> UpdatePortsChanged(UpdateInfo updateInfo)
        {
            // The work runs on the port-refresh callback's thread; the outcome is wrapped as a
            // Result.
            var portsTask = new Task(() =>
            {
                byte? selectedPort = null;
                var portInfo = m_listSelector.SelectedPort as StdDrivePortInfo;
                if (portInfo.IsNotNull())
                {
                    var dsiInfo = (DsiPortInfo)portInfo.PortInfo;
                    selectedPort = dsiInfo.PortNumber;
                    // selectedPort holds a byte value here, so this test is always true once a
                    // port is selected. The remapping below then applies.
                    if (selectedPort >= 0)
                    {
                        var fullArrangement =
                        ((LORLEVEX.Utilities.Datum<FullPortArrangement>)updateInfo.Data)
                            .Value;
                        // If the selected port was moved in the new arrangement, the selection
                        // follows it to its new number.
                        var lastChange = fullArrangement.Changes.FirstOrDefault(c =>
                            c.OriginalPort == dsiInfo.PortNumber);
                        if (lastChange.IsNotNull())
                        {
                            selectedPort = lastChange.NewPort;
                        }
                    }
                }

                // With several ports, the remapped port is discarded and the selection goes back
                // to the all-ports entry. Only a single-port drive keeps its selection.
                if (m_node.Ports.Count > 1)
                {
                    UpdatePortList(null);
                }
                else
                {
                    UpdatePortList(selectedPort);
                }

            });
            portsTask.RunSynchronously();
            return portsTask.AsResult(true);
        }


        /// <summary>
        /// Occurs when ports are changed on the drive
        /// </summary>
        /// <param name="obj">The passed arguements</param>
        /// <param name="updateInfo">The update info</param>
        private async void PortsChanged(Datum<FullPortArrangement> obj, UpdateInfo updateInfo)
        {
            // Port changes that arrive after the node is disposed are ignored. This is async void,
            // so an exception from UpdatePortsChanged is raised on the callback's context.
            if (!m_node.IsDisposed)
            {
                await UpdatePortsChanged(updateInfo);
            }
        }

        /// <summary>
        /// Sets up the values for the list controls based off the current node and model number
        /// </summary>
        /// <param name="portNumber">The port number</param>
        private void UpdatePortList(byte? portNumber)
        {
            m_keepOldGroup = false;
            var availablePorts = new ObservableCollection<object>();

            // For all instance parameters, the user should not need to select a port
            // For all ports parameters, a port is mandatory, so this application level port will be ignored
            var allPorts = new StdDrivePortInfo(Resources.AllPorts, new DsiPortInfo {PortNumber = null, Module = null });
            availablePorts.Add(allPorts);

            foreach (var port in m_node.Ports)
            {
                var item = new StdDrivePortInfo(
                    Math2.ToLocalString(port.Key) + " - " + port.Value.DeviceInfo.FamilyText,
                    new DsiPortInfo {PortNumber = port.Key, Module = port.Value});
                availablePorts.Add(item);

                // for when the port number is not null in the constructor
                if (portNumber == port.Key)
                {
                    // m_keepOldGroup is set so that UpdateGroupList, triggered through
                    // SelectedPort below, can keep the previous group selected.
                    m_keepOldGroup = true;
                    allPorts = item;
                }
            }

            // Only passed a port number if there is only one port supported
            if (availablePorts.Count == 2)
            {
                availablePorts.RemoveAt(0);
                allPorts = (StdDrivePortInfo)availablePorts[0];
            }

            m_listSelector.AvailablePorts = availablePorts;
            // Setting SelectedPort raises PropertyChanged on the selector. That runs
            // UpdateGroupList synchronously, presumably only when the value actually changes.
            m_listSelector.SelectedPort = allPorts;
            RaisePropertyChanged(nameof(HasEmptyItemCollection));
            RaisePropertyChanged(nameof(PortDescriptions));
        }

        /// <summary>
        /// Update the group list
        /// </summary>
        private void UpdateGroupList()
        {
            var steStdDrive = (StdDrivePortInfo)m_listSelector.SelectedPort;

            var priorFile = -1;
            var priorGroup = -1;

            // The prior group is captured before AvailableGroups is replaced. The -1 defaults
            // match no file or group instance.
            if (m_keepOldGroup)
            {
                var oldGroup = (StdDriveGroupInfo)m_listSelector.SelectedGroup;
                if (oldGroup.IsNotNull())
                {
                    var dsiInfo = (DsiGroupInfo)oldGroup.GroupInfo;

                    priorFile = dsiInfo.FileNumber;
                    priorGroup = dsiInfo.GroupNumber;
                }
            }

            IDsiModule port = null;
            if (steStdDrive.IsNotNull() && steStdDrive.PortInfo.IsNotNull())
            {
                var dsiInfo = (DsiPortInfo)steStdDrive.PortInfo;
                port = dsiInfo.Module as IDsiModule;
            }

            var availableGroups = new ObservableCollection<object>();
            var selectedGroup = new StdDriveGroupInfo(Resources.AllParameters, GetAllParameters(port), null);
            availableGroups.Add(selectedGroup);

            if (port.IsNotNull())
            {
                var fileCollection = port.Data.GetValue<IDsiFileGroupsClass>();
                foreach (var file in fileCollection.Files.Values)
                {
                    var fileGroups = new ObservableCollection<StdDriveGroupInfo>();
                    foreach (var group in file.Groups.Values)
                    {
                        var groupInfo = new DsiGroupInfo
                        {
                            Items = group.CustomElements.GetGroupParameters().ToList(),
                            FileNumber = file.Instance,
                            GroupNumber = group.Instance,
                            IsGroupEditable = group.Descriptor.HasFlag(DpiFileGroupDescriptor.Writable) && group.GroupName.CanWrite.IsSuccess()
                        };
                        var groupItem = new StdDriveGroupInfo(group.Name, groupInfo, null);
                        // Empty groups are skipped unless they are editable custom groups, which
                        // the user can still fill in.
                        if (((DsiGroupInfo)groupItem.GroupInfo).Items.Count == 0 && ((DsiGroupInfo)groupItem.GroupInfo).IsGroupEditable == false)
                        {
                            continue;
                        }

                        fileGroups.Add(groupItem);

                        // Groups are matched by file and group instance, not by name, so the match
                        // survives a rebuild of the list.
                        if (file.Instance == priorFile && group.Instance == priorGroup)
                        {
                            selectedGroup = groupItem;
                        }
                    }

                    var fileItem = new StdDriveGroupInfo(file.Name, null, fileGroups);
                    if (file.Instance == priorFile)
                    {
                        fileItem.IsExpanded = true;
                    }

                    availableGroups.Add(fileItem);
                }
            }

            m_listSelector.AvailableGroups = availableGroups;
            // Setting SelectedGroup triggers UpdateSelectedGroupParameters through the selector's
            // PropertyChanged.
            m_listSelector.SelectedGroup = selectedGroup;
            selectedGroup.IsSelected = true;
            RaisePropertyChanged(nameof(HasEmptyItemCollection));
            // The flag is reset, so later port changes fall back to the all-parameters group.
            m_keepOldGroup = false;
        }

        /// <summary>
        /// Update the selected group parameters
        /// </summary>
        public void UpdateSelectedGroupParameters()
        {
            lock (m_updateToViewModel)
            {
                // The map is cleared and the Lazy is replaced under the same lock that
                // ParameterReader_Update takes, so an update in progress never looks up a row from
                // the old list.
                m_updateToViewModel.Clear();
                m_collection = new Lazy<IReadOnlyList<object>>(PopulateParameterCollection);
                // The Lazy is rebuilt before ParameterData is raised, so bindings that read it get
                // the new filtered list. UpdateItemsBeingRead then reads ParameterData too, which
                // forces the list to be built here under the lock.
                RaisePropertyChanged(nameof(ParameterData));
                RaisePropertyChanged(nameof(HasEmptyItemCollection));
                UpdateItemsBeingRead();
            }
        }

        #endregion

        #region Helper methods
        
        /// <summary>
        /// Populate the parameter collection
        /// </summary>
        /// <returns>The parameter collection</returns>
        private IReadOnlyList<object> PopulateParameterCollection()
        {
            // Taken again when the Lazy runs. This can be a nested call from
            // UpdateSelectedGroupParameters on the same thread, and the lock is re-entrant, so
            // that is allowed.
            lock (m_updateToViewModel)
            {
                var collection = new ObservableCollection<object>();
                m_updateToViewModel.Clear();
                // This assumes a group is always selected. UpdateGroupList always selects at least
                // the all-parameters entry.
                var group = (DsiGroupInfo)((StdDriveGroupInfo)m_listSelector.SelectedGroup).GroupInfo;
                CustomGroupSelected = group.IsGroupEditable;
                if (CustomGroupSelected)
                {
                    CustomGroupEditControl = CreateCustomGroupEdit((StdDriveGroupInfo)m_listSelector.SelectedGroup);
                }

                foreach (var item in group.Items)
                {
                    var data = new DsiParameterDataDisplay(this, item);
                    if (!ShouldDisplayParameterData(data))
                    {
                        continue;
                    }

                    collection.Add(data);
                    // Keyed by AnyInstanceData, so that reader updates for that data find this
                    // row. A second item with the same AnyInstanceData would make Add throw.
                    m_updateToViewModel.Add(item.AnyInstanceData, data);
                }

                return collection;
            }
        }

        /// <summary>
        /// Create a custom group edit control based on the selected item
        /// </summary>
        /// <param name="stdDriveGroupInfo">Contains information regarding the selected group</param>
        /// <returns>The custom group edit control</returns>
        private CustomGroupEdit CreateCustomGroupEdit(StdDriveGroupInfo stdDriveGroupInfo)
        {
            var steStdDrive = (StdDrivePortInfo)m_listSelector.SelectedPort;
            IDsiModule port = null;
            if (steStdDrive.PortInfo.IsNotNull())
            {
                var dsiInfo = (DsiPortInfo)steStdDrive.PortInfo;
                port = dsiInfo.Module as IDsiModule;
            }

            // The custom-group path is only reached for editable groups, and those only exist
            // under a specific port, so port is assumed to be set here.
            var fileCollection = port.Data.GetValue<IDsiFileGroupsClass>();
            foreach (var file in fileCollection.Files.Values)
            {
                foreach (var group in file.Groups.Values)
                {
                    // The custom group is found by comparing display text, so the first group with
                    // the same name wins.
                    if (group.Name.ToString() == stdDriveGroupInfo.Text)
                    {
                        // This class has two constructors, and each sets only one owner. The edit
                        // control gets whichever owner is not null.
                        if (m_deviceOwner == null)
                        {
                            var customGroupEdit = new CustomGroupEdit(group, m_owner);
                            customGroupEdit.Close += CustomGroupEdit_Close;
                            return customGroupEdit;
                        }
                        else
                        {
                            var customGroupEdit = new CustomGroupEdit(group, m_deviceOwner);
                            customGroupEdit.Close += CustomGroupEdit_Close;
                            return customGroupEdit;
                        }
                    }
                }
            }
            
            return null;
        }

        private void CustomGroupEdit_Close(object sender, EventArgs e)
        {
            // After editing, the group list is rebuilt, which may rename or refill groups, while
            // the same file and group stay selected.
            m_keepOldGroup = true;
            UpdateGroupList();
            this.UpdateSelectedGroupParameters();
            CloseModel?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Get all the parameters in the selected port 
        /// </summary>
        /// <param name="module">The selected module port</param>
        /// <returns> a collection of items</returns>
        private DsiGroupInfo GetAllParameters(IModule module)
        {
            if (module.IsNotNull())
            {
                var parameterList = new List<IDsiParameterItem>();
                var parameters = module.Data.GetValue<IDsiParametersClass>();
                foreach (var parameter in parameters.Items.Values)
                {
                    parameterList.Add(parameter);
                }

                return new DsiGroupInfo { Items = parameterList };
            }
            else
            {
                var parameterList = new List<IDsiParameterItem>();
                // With no port selected, the list holds the parameters of every port, in port
                // enumeration order.
                foreach (var port in m_node.Ports)
                {
                    var parameters = port.Value.Data.GetValue<IDsiParametersClass>();
                    foreach (var parameter in parameters.Items.Values)
                    {
                        parameterList.Add(parameter);
                    }
                }

                return new DsiGroupInfo { Items = parameterList };
            }
        }

        /// <summary>
        /// Update the state of all the parameters getting updated
        /// </summary>
        private void UpdateItemsBeingRead()
        {
            var items = new List<IChangingData>();
            // Only rows inside the visible range are polled, so the reader's item set stays
            // bounded by what is on screen. The initial range (0, -1) makes this loop run zero
            // times until the view sets a range. The Count bound covers a stale range after the
            // list has shrunk, e.g. a range of 0..40 over 12 rows reads rows 0..11.
            for (int x = m_visibleParameters.Start; x <= m_visibleParameters.End && x < ParameterData.Count; x++)
            {
                var data = (DsiParameterDataDisplay)ParameterData[x];
                items.Add(data.ParameterItem.AnyInstanceData);
                data.UpdateFromModel();
            }

            // The whole item set is replaced rather than patched, so rows that scrolled out of
            // view stop being read.
            m_parameterReader.Items.ResetCollectionTo(items);
        }

        #endregion
        #region Interfaces Implementation

        /// <summary>
        /// Gets the collection of all the Parameter Data to be filtered onto the Editor
        /// </summary>
        public IReadOnlyList<object> ParameterData => m_collection.Value;

        /// <summary>
        /// Gets or sets the set of parameters that are visible to the user at any one time
        /// This range runs from the top visible parameter to the bottom visible parameter
        /// </summary>
        public Range<int> VisibleParameters
        {
            get
            {
                return m_visibleParameters;
            }
            set
            {
                m_visibleParameters = value;
                RaisePropertyChanged(nameof(VisibleParameters));
                UpdateItemsBeingRead();
            }
        }

        /// <summary>
        /// Gets the ListSelector ViewModel
        /// </summary>
        public object ListSelector
        {
            get { return m_listSelector; }
        }

        /// <summary>
        /// The flag controls the parameter cell editor enable or note status 
        /// </summary>
        /// <param name="enable">The true or false status</param>
        public void UpdateParameterEnableValue(bool enable)
        {
            // The flag is stored before the lock, so OperationRunning can change while rows are
            // still being updated.
            m_operationRunning = enable;
            lock (m_updateToViewModel)
            {
                foreach (var item in m_updateToViewModel.Values)
                {
                    item.UpdateDisplayValue(enable);
                }
            }
        }

        /// <summary>
        /// Restore the port associated with this link to its defaults
        /// </summary>
        /// <param name="portNumber">The port to restore</param>
        /// <returns>If the drive has been reset</returns>
        public async Task<Result> ResetToDefaults(int portNumber)
        {
            // The port number is cast to byte, so a value above 255 wraps around. For example, 257
            // checks port 1.
            if (m_node.Ports.ContainsKey((byte)portNumber))
            {
                var result =
                    await DataExtensions.WriteAsync(m_node.Ports[(byte)portNumber].DeviceInfo.ResetToDefaults, true);
                // After a reset, the visible rows are read again, so they show the restored
                // values.
                UpdateItemsBeingRead();
                return result;
            }

            return new Result("Cannot reset port to defaults because the port does not exist");
        }

        /// <summary>
        /// Gets the running status of the operation
        /// </summary>
        public bool OperationRunning => m_operationRunning;

        /// <summary>
        /// Gets a value indicating whether or not the collection that items are read from is empty
        /// </summary>
        public bool HasEmptyItemCollection
        {
            get
            {
                // This getter has a side effect: every read re-enables the list selector.
                m_listSelector.IsListSelectorEnabled = true;
                return ParameterData.Count == 0;
            }
        }

        /// <summary>
        /// Gets the text to display when there are no items in the item collection to display
        /// </summary>
        public string EmptyItemCollectionText => Resources.ParameterList_NoParametersFound;

        /// <summary>
        /// Gets or sets the FrameworkModalScope for the parameter screen
        /// </summary>
        public Guid FrameworkModalScope { get; set; }

        #endregion
    }
}
