/*
 * Backs a DPI node's parameter list: it fills a list selector with ports and file/group entries,
 * turns the chosen group's parameter items into display rows filtered by text and default state,
 * and has a multi-item updater read only the rows in view. Control runs as a chain. UpdatePortList
 * sets SelectedPort, ListSelector_PropertyChanged then calls UpdateGroupList, and its
 * SelectedGroup assignment calls UpdateSelectedGroupParameters, which replaces the lazy row
 * collection. Port rearrangements re-enter this chain, while write-permission and status changes
 * only refresh the read-only state of rows already built. m_updateToViewModel is shared between
 * rebuilds and updater callbacks and is also the lock object.
 */
namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI.Node;
    using LORLEVEX.Model.DPI.Parameters;
    using LORLEVEX.Model.StdDrive.ControlIo;
    using LORLEVEX.Model.StdDrive.Node;
    using LORLEVEX.ParameterComponents.DeviceObjects.GroupInfo;
    using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
    using LORLEVEX.ParameterComponents.DeviceObjects.PortInfo;
    using LORLEVEX.ParameterComponents.Properties;
    using LORLEVEX.Utilities.Message;
    using LORLEVEX.Utilities.WPF;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.ComponentModel;
    using LORLEVEX.Model.DPI;
    using LORLEVEX.Model.DPI.BasicParameters;
    using LORLEVEX.Model.DPI.FileGroups;
    using System.Linq;
    using LORLEVEX.Model.StdDrive.DeviceInfo;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using System.Windows;
    using LORLEVEX.Utilities;

    /// <summary>
    /// Backing class for the DpiParameters user control
    /// </summary>
    public class DpiParameters : NotifyPropertyChanged, IParameters
    {
        #region Fields

        /// <summary>
        /// Parameter collection
        /// </summary>
        private Lazy<IReadOnlyList<object>> m_collection;

        /// <summary>
        /// The DPI node
        /// </summary>
        private IDpiNode m_node;

        /// <summary>
        /// Port refresher to retrieve the port configurations
        /// </summary>
        private SingleUpdater m_portRefresh;

        /// <summary>
        /// Reads the control I/O common status once a second; it is created only when that status
        /// exists, so it can stay null.
        /// </summary>
        private SingleUpdater m_statusRefresh;

        /// <summary>
        /// Backs ShowDefault; while true, rows are not dropped for having default, null or
        /// unwritable values.
        /// </summary>
        private bool m_isDefault = true;

        /// <summary>
        /// Text matched as a case-insensitive substring; null or empty turns text filtering off.
        /// </summary>
        private string m_filter;

        /// <summary>
        /// Reads the changing data of the visible rows; UpdateItemsBeingRead replaces its item set.
        /// </summary>
        private MultiUpdater m_parameterReader;

        private ICommand m_showNonDefaultParameters;

        /// <summary>
        /// Set by UpdateParameterEnableValue and exposed read-only through OperationRunning.
        /// </summary>
        private bool m_operationRunning;
        /// <summary>
        /// Decides whether a row's link display value takes part in filter matching; AddParameters
        /// sets it each time the All parameters entry is built.
        /// </summary>
        public bool ShowLinks
        {
            get { return m_showLinks; }
            set
            {
                m_showLinks = value;
                RaisePropertyChanged("ShowLinks");
            }
        }

        private bool m_showLinks = false;


        /// <summary>
        /// Maps each built row's AnyInstanceData to its row so reader updates reach the right row;
        /// rows sharing a key leave only the last one mapped.
        /// </summary>
        private Dictionary<IChangingData, DpiParameterDataDisplay> m_updateToViewModel = new Dictionary<IChangingData, DpiParameterDataDisplay>();

        /// <summary>
        /// Start 0 and End -1 make the loop in UpdateItemsBeingRead read nothing until the view
        /// sets a real range.
        /// </summary>
        private Range<int> m_visibleParameters = new Range<int>(0, -1);

        private StdDriveParameterListSelector m_listSelector = new StdDriveParameterListSelector();

        /// <summary>
        /// Set by UpdatePortList when the requested port number is found, so that UpdateGroupList
        /// tries to reselect the previous file and group; UpdateGroupList clears it afterwards.
        /// </summary>
        private bool m_keepOldGroup = false;

        #endregion Fields

        #region Constructor

        public DpiParameters(IDpiNode node)
        {
            // Dereferences the node first, so a null node throws before any updater or event
            // subscription is made.
            var _ = node.WriteEnabled;
            m_node = node;

            // Rows are built on first read of ParameterData; building casts SelectedGroup, so it
            // must not happen before a group has been selected.
            m_collection = new Lazy<IReadOnlyList<object>>(PopulateParameterCollection);

            // Subscribes to the node's port arrangement with an infinite interval; PortsChanged
            // handles each delivered value.
            m_portRefresh = SingleUpdater.Create(m_node.PortManagement, Timeout.InfiniteTimeSpan, PortsChanged);
            m_portRefresh.CallbackData = CallbackData.OnlyChanged;

            CreateStatusUpdater();

            m_parameterReader = new MultiUpdater(m_node);
            m_parameterReader.CallbackData = CallbackData.OnlyChanged;
            // A zero interval with high message priority asks for the visible rows to be read as
            // often as the updater allows.
            m_parameterReader.UpdateInterval = TimeSpan.Zero;
            m_parameterReader.MessagePriority = MessagePriority.High;

            m_parameterReader.Update += new EventHandler<UpdaterEventArgs>(ParameterReader_Update);

            // A refreshed write permission on the node only re-evaluates the read-only state of
            // rows already built.
            node.CanWriteRefreshed += UpdateBasedOnCanWriteRefresh;

            m_listSelector.PropertyChanged += ListSelector_PropertyChanged;

            // Runs after the selector subscription above, so the initial port selection cascades
            // into the group list and the first row collection.
            UpdatePortList(null);
        }

        /// <summary>
        /// Sets up the status updater only when the primary module's control I/O has a common
        /// status.
        /// </summary>
        private void CreateStatusUpdater()
        {

            var controlIo = m_node.PrimaryModule.ControlIo;
            if (controlIo.CommonStatus.IsNotNull())
            {
                m_statusRefresh = SingleUpdater.Create(controlIo.CommonStatus, TimeSpan.FromSeconds(1), StatusChanged);
                m_statusRefresh.CallbackData = CallbackData.OnlyChanged;
            }
        }

        /// <summary>
        /// The status value is ignored; any delivered change just refreshes the read-only state of
        /// existing rows.
        /// </summary>
        private void StatusChanged(Datum<StatusFeedback> obj)
        {

            UpdateBasedOnCanWriteRefresh(this, EventArgs.Empty);

        }

        /// <summary>
        /// Runs once per application domain before the first instance, so the needed application
        /// resources are in place before any view uses this class.
        /// </summary>
        static DpiParameters()
        {
            AddResourcesDictionaries();
        }

        private static void AddResourcesDictionaries()
        {
            ApplicationResources.EnsureApplicationResources("LORLEVEX.AOP.Bridge");
        }

        #endregion Constructor

        #region Internal Methods

        /// <summary>
        /// Updates the UI based on the refreshed permissive check value
        /// </summary>
        /// <param name="sender">Event sender object</param>
        /// <param name="e">Event arguments</param>
        private void UpdateBasedOnCanWriteRefresh(object sender, EventArgs e)
        {
            // Checking IsValueCreated avoids forcing a build of the rows just to refresh flags;
            // rows that do not exist yet get current flags when they are built.
            if (m_collection.IsValueCreated)
            {
                foreach (DpiParameterDataDisplay item in ParameterData)
                {
                    item.UpdateReadOnlyFromModel();
                }
            }
        }

        /// <summary>
        /// A port change rebuilds the group list, which in turn selects a group; a group change
        /// rebuilds the rows.
        /// </summary>
        private void ListSelector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(StdDriveParameterListSelector.SelectedPort):
                    UpdateGroupList();
                    break;

                case nameof(StdDriveParameterListSelector.SelectedGroup):
                    UpdateSelectedGroupParameters();
                    break;

                default: break;
            }
        }

        /// <summary>
        /// Translates the selected port's number through the arrangement's changes. For example, if
        /// port 3 is selected and a change has OriginalPort 3 and NewPort 5, then selectedObject
        /// becomes 5. The All ports entry has no DpiPort and yields null.
        /// </summary>
        private void UpdatePortsChanged(Datum<FullPortArrangement> updateData)
        {
            byte? selectedObject = null;
            StdDrivePortInfo currentListItem = m_listSelector.SelectedPort as StdDrivePortInfo;
            if (currentListItem.IsNotNull())
            {
                // The cast relies on UpdatePortList wrapping every port entry in a DpiPortInfo.
                DpiPortInfo portInfo = (DpiPortInfo)currentListItem.PortInfo;
                if (portInfo.DpiPort.IsNotNull())
                {
                    // When no change names the selected port, selectedObject stays null.
                    PortChange change = updateData.Value.Changes.FirstOrDefault(c => c.OriginalPort == portInfo.DpiPort.Number);
                    if (change.IsNotNull())
                    {
                        selectedObject = change.NewPort;
                    }
                }
            }

            // With more than one port the list is reset to All ports, so the mapped number is used
            // only when the node has one port or none.
            if (m_node.Ports.Count > 1)
            {
                UpdatePortList(null);
            }
            else
            {
                UpdatePortList(selectedObject);
            }
        }

        private void PortsChanged(Datum<FullPortArrangement> obj, UpdateInfo updateInfo)
        {
            // Port updates that arrive after the node is disposed are dropped.
            if (!m_node.IsDisposed)
            {
                UpdatePortsChanged(obj);
            }
        }

        /// <summary>
        /// Same effect as the StatusFeedback overload, for the common-statuses data type.
        /// </summary>
        private void StatusChanged(Datum<StdDriveCommonStatuses> obj)
        {
            UpdateBasedOnCanWriteRefresh(this, EventArgs.Empty);
        }

        /// <summary>
        /// Rebuilds the port list with All ports first, followed by one entry per port labelled
        /// with its number and family text, such as "2 - family". A port matching portNumber
        /// becomes the selection and keeps the old group.
        /// </summary>
        private void UpdatePortList(byte? portNumber)
        {
            m_keepOldGroup = false;
            ObservableCollection<object> newPortInfo = new ObservableCollection<object>();
            StdDrivePortInfo selectedItem = new StdDrivePortInfo(Resources.AllPorts, new DpiPortInfo { DpiPort = null });
            newPortInfo.Add(selectedItem);
            foreach (var item in m_node.Ports)
            {
                StdDrivePortInfo portInfo = new StdDrivePortInfo(item.Key.ToLocalString() + " - " + item.Value.DefaultModule.DeviceInfo.FamilyText,
                    new DpiPortInfo { DpiPort = item.Value });

                newPortInfo.Add(portInfo);
                if (portNumber == item.Key)
                {
                    m_keepOldGroup = true;
                    selectedItem = portInfo;
                }
            }
            // A count of 2 means the node has exactly one port. The All entry is removed and that
            // port is selected, so the list [All, "2 - family"] becomes ["2 - family"]. With no
            // ports, only All remains.
            if (newPortInfo.Count == 2)
            {
                newPortInfo.RemoveAt(0);
                selectedItem = (StdDrivePortInfo)newPortInfo[0];
            }

            m_listSelector.AvailablePorts = newPortInfo;
            // Assigning SelectedPort is what drives UpdateGroupList through
            // ListSelector_PropertyChanged.
            m_listSelector.SelectedPort = selectedItem;
            RaisePropertyChanged("HasEmptyItemCollection");
            RaisePropertyChanged(nameof(PortDescriptions));
        }

        /// <summary>
        /// Builds All parameters followed by one expandable entry per file of the selected port's
        /// real and virtual modules. When m_keepOldGroup is set, it first records the previously
        /// selected file, group and module kind so that the same group can be selected again.
        /// </summary>
        private void UpdateGroupList()
        {
            StdDrivePortInfo currentPortInfo = (StdDrivePortInfo)m_listSelector.SelectedPort;

            int oldFileNumber = -1;
            int oldGroupNumber = -1;
            bool isVirtual = false;
            if (m_keepOldGroup)
            {
                if (m_listSelector.SelectedGroup is StdDriveGroupInfo oldGroup)
                {
                    DpiGroupInfo dpiGroupInfo = (DpiGroupInfo)oldGroup.GroupInfo;
                    oldFileNumber = dpiGroupInfo.FileNumber;
                    oldGroupNumber = dpiGroupInfo.GroupNumber;
                    isVirtual = dpiGroupInfo.IsVirtual;
                }
            }

            IDpiPort dpiPort = null;
            // For the All ports entry, PortInfo holds a null DpiPort, so dpiPort stays null and
            // All parameters covers every port.
            if (currentPortInfo.IsNotNull() && currentPortInfo.PortInfo.IsNotNull())
            {
                dpiPort = ((DpiPortInfo)(currentPortInfo.PortInfo)).DpiPort;
            }

            ObservableCollection<object> newItems = new ObservableCollection<object>();
            StdDriveGroupInfo selectedGroup = new StdDriveGroupInfo(Resources.AllParameters, GetAllParameters(dpiPort), null);
            newItems.Add(selectedGroup);
            if (dpiPort.IsNotNull())
            {
                if (dpiPort.Real.IsNotNull())
                {
                    // The old file number is searched for only in the module of the same kind as
                    // the old group. For example, an old virtual group in file 2 searches the real
                    // module with -1 and the virtual module with 2.
                    int wantedFileNumber = oldFileNumber;
                    if (isVirtual)
                    {
                        wantedFileNumber = -1;
                    }
                    AddFileGroupInfo(wantedFileNumber, oldGroupNumber, dpiPort.Real, newItems, ref selectedGroup);
                }
                if (dpiPort.Virtual.IsNotNull())
                {
                    int wantedFileNumber = oldFileNumber;
                    if (!isVirtual)
                    {
                        wantedFileNumber = -1;
                    }
                    AddFileGroupInfo(wantedFileNumber, oldGroupNumber, dpiPort.Virtual, newItems, ref selectedGroup);
                }
            }

            m_listSelector.AvailableGroups = newItems;
            // Assigning SelectedGroup drives UpdateSelectedGroupParameters; All parameters remains
            // the selection unless AddFileGroupInfo found a match.
            m_listSelector.SelectedGroup = selectedGroup;
            selectedGroup.IsSelected = true;
            RaisePropertyChanged("HasEmptyItemCollection");
            m_keepOldGroup = false;
        }

        /// <summary>
        /// Adds one entry per file whose children are that file's groups, each holding its
        /// parameter items. Groups with no items are skipped, but the file entry is still added. A
        /// group matching both old numbers replaces the selection, and its file is expanded.
        /// </summary>
        private static void AddFileGroupInfo(int oldFileNumber, int oldGroupNumber, IModule module, IList<object> mainGroupList, ref StdDriveGroupInfo selectedGroupInfo)
        {
            var parameters = module.Data.GetValue<IDpiParametersClass>();
            var fileGroups = module.Data.GetValue<IDpiFileGroupsClass>().Files;
            foreach (var file in fileGroups.Values)
            {

                ObservableCollection<StdDriveGroupInfo> groupItems = new ObservableCollection<StdDriveGroupInfo>();
                foreach (var group in file.Groups.Values)
                {
                    DpiGroupInfo info = new DpiGroupInfo
                    {
                        Items = group.GroupParamters.Select(a => (IDpiBasicParameterItem)a).ToList(),
                        FileNumber = file.Instance,
                        GroupNumber = group.Instance,
                    };
                    var groupInfo = new StdDriveGroupInfo(group.Name, info, null);
                    if (((DpiGroupInfo)(groupInfo.GroupInfo)).Items.Count == 0)
                    {
                        continue;
                    }

                    groupItems.Add(groupInfo);
                    if (file.Instance == oldFileNumber)
                    {
                        if (group.Instance == oldGroupNumber)
                        {
                            selectedGroupInfo = groupInfo;
                        }
                    }
                }

                var fileGroupInfo = new StdDriveGroupInfo(file.Name, null, groupItems);
                if (file.Instance == oldFileNumber)
                {
                    fileGroupInfo.IsExpanded = true;
                }
                mainGroupList.Add(fileGroupInfo);
            }
        }


        /// <summary>
        /// Updates the parameter group list to the selected port and group
        /// </summary>
        public void UpdateSelectedGroupParameters()
        {
            // Clears the row map and swaps in a fresh lazy collection under the lock. Monitor
            // locks are reentrant, so the build that UpdateItemsBeingRead triggers on this thread
            // can take the same lock.
            lock (m_updateToViewModel)
            {
                m_updateToViewModel.Clear();
                m_collection = new Lazy<IReadOnlyList<object>>(PopulateParameterCollection);
                RaisePropertyChanged(nameof(ParameterData));
                RaisePropertyChanged("HasEmptyItemCollection");
                UpdateItemsBeingRead();
            }
        }

        /// <summary>
        /// Requires the selected group to be a leaf entry carrying a DpiGroupInfo. It creates a row
        /// per item, keeps the rows that ShouldDisplayParameterData accepts, and registers each
        /// kept row in the map under the item's AnyInstanceData.
        /// </summary>
        private IReadOnlyList<object> PopulateParameterCollection()
        {
            lock (m_updateToViewModel)
            {
                ObservableCollection<object> data = new ObservableCollection<object>();
                m_updateToViewModel.Clear();
                DpiGroupInfo info = (DpiGroupInfo)((StdDriveGroupInfo)m_listSelector.SelectedGroup).GroupInfo;
                foreach (var item in info.Items)
                {
                    DpiParameterDataDisplay display = new DpiParameterDataDisplay(this, item);

                    if (!ShouldDisplayParameterData(display))
                    {
                        continue;
                    }

                    data.Add(display);
                    m_updateToViewModel[item.AnyInstanceData] = display;
                }

                return data;
            }
        }

        /// <summary>
        /// The text filter is applied first. After that, ShowDefault lets every row through.
        /// Otherwise a row needs a non-null value that is not default and can be written. For
        /// example, with ShowDefault false, a non-default read-only parameter is hidden.
        /// </summary>
        private bool ShouldDisplayParameterData(DpiParameterDataDisplay data)
        {
            if (Filter != null && Filter != string.Empty)
            {
                if (!FilteredData(data))
                {
                    return false;
                }
            }

            if (ShowDefault)
            {
                return true;
            }

            if (data.Value == null)
            {
                return false;
            }

            if (data.Value.IsDefault)
            {
                return false;
            }

            if (!data.Value.InstanceCanWrite)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Matches the filter as a case-insensitive substring under the current culture against the
        /// port, number, name and units, plus the link display value when ShowLinks is on. For
        /// example, "amp" matches the name "Motor Amps".
        /// </summary>
        private bool FilteredData(DpiParameterDataDisplay data)
        {
            var cultureInfo = CultureInfo.CurrentCulture;
            if (ShowLinks)
            {
                return cultureInfo.CompareInfo.IndexOf(data.Port.ToLocalString(), Filter, CompareOptions.IgnoreCase) >= 0 ||
                       cultureInfo.CompareInfo.IndexOf(data.Number.ToLocalString(), Filter, CompareOptions.IgnoreCase) >= 0 ||
                       cultureInfo.CompareInfo.IndexOf(data.Name, Filter, CompareOptions.IgnoreCase) >= 0 ||
                       cultureInfo.CompareInfo.IndexOf(data.Units, Filter, CompareOptions.IgnoreCase) >= 0 ||
                       cultureInfo.CompareInfo.IndexOf(data.Link.DisplayValue.ToString(), Filter, CompareOptions.IgnoreCase) >= 0;
            }
            else
            {
                return cultureInfo.CompareInfo.IndexOf(data.Port.ToLocalString(), Filter, CompareOptions.IgnoreCase) >= 0 ||
                       cultureInfo.CompareInfo.IndexOf(data.Number.ToLocalString(), Filter, CompareOptions.IgnoreCase) >= 0 ||
                       cultureInfo.CompareInfo.IndexOf(data.Name, Filter, CompareOptions.IgnoreCase) >= 0 ||
                       cultureInfo.CompareInfo.IndexOf(data.Units, Filter, CompareOptions.IgnoreCase) >= 0;
            }
        }

        /// <summary>
        /// With a port, gathers that port's items; with null, concatenates the items of every port
        /// in the node's port order. ShowLinks is true if any module searched supports links.
        /// </summary>
        private DpiGroupInfo GetAllParameters(IDpiPort dpiPort)
        {
            if (dpiPort.IsNotNull())
            {
                bool showLinks = false;
                var items = new List<IDpiBasicParameterItem>();
                AddParameters(dpiPort, items, ref showLinks);
                return new DpiGroupInfo { Items = items, ShowLinks = showLinks };
            }
            else
            {
                bool showLinks = false;
                var items = new List<IDpiBasicParameterItem>();
                foreach (var port in m_node.Ports.Values)
                {
                    AddParameters(port, items, ref showLinks);
                }
                return new DpiGroupInfo { Items = items, ShowLinks = showLinks };
            }
        }

        /// <summary>
        /// Appends the real module's items and then the virtual module's items. Because showLinks
        /// is passed by reference, once one port supports links the flag stays true for the later
        /// ports.
        /// </summary>
        private void AddParameters(IDpiPort dpiPort, List<IDpiBasicParameterItem> items, ref bool showLinks)
        {
            if (dpiPort.Real.IsNotNull())
            {
                var dpiParameters = dpiPort.Real.Parameters;
                if (dpiParameters.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.ParmSupportsLinks))
                {
                    showLinks = true;
                }
                foreach (var item in dpiParameters.Items)
                {
                    items.Add(item.Value);
                }
            }
            if (dpiPort.Virtual.IsNotNull())
            {
                var dpiParameters = dpiPort.Virtual.Parameters;
                if (dpiParameters.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.ParmSupportsLinks))
                {
                    showLinks = true;
                }
                foreach (var item in dpiParameters.Items)
                {
                    items.Add(item.Value);
                }
            }

            // Runs once per port, but the accumulated flag means the final value reflects every
            // port visited so far.
            ShowLinks = showLinks;
        }


        /// <summary>
        /// Runs under the same lock as the rebuilds. Updates whose changing data has no row in the
        /// map, such as reads finishing after a rebuild, are ignored.
        /// </summary>
        private void ParameterReader_Update(object sender, UpdaterEventArgs e)
        {
            lock (m_updateToViewModel)
            {
                foreach (var update in e.CurrentUpdates)
                {
                    if (m_updateToViewModel.TryGetValue(update.ChangingData, out DpiParameterDataDisplay parameterDisplay))
                    {
                        parameterDisplay.UpdateFromModel();
                    }
                }
            }
        }


        /// <summary>
        /// Covers indexes Start through End inclusive, capped at the row count, and refreshes each
        /// visible row from the model right away. For example, a range of 10..19 over 15 rows reads
        /// rows 10 to 14.
        /// </summary>
        private void UpdateItemsBeingRead()
        {
            List<IChangingData> reads = new List<IChangingData>();
            for (int i = m_visibleParameters.Start; (i <= m_visibleParameters.End) && i < ParameterData.Count; ++i)
            {
                var data = (DpiParameterDataDisplay)ParameterData[i];
                reads.Add(data.ParameterItem.AnyInstanceData);
                data.UpdateFromModel();
            }

            // The reader then polls exactly this set, replacing whatever it read before.
            m_parameterReader.Items.ResetCollectionTo(reads);
        }

        #endregion Internal Methods

        #region Properties

        public IReadOnlyList<object> ParameterData
        {
            get { return m_collection.Value; }
        }

        /// <summary>
        /// Set by the view as it scrolls; each change re-targets the reader to the new rows.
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
                RaisePropertyChanged("VisibleParameters");
                UpdateItemsBeingRead();
            }
        }

        public object ListSelector
        {
            get
            {
                return m_listSelector;
            }
        }


        public ICommand ShowNonDefaultParameters
        {
            get
            {
                return m_showNonDefaultParameters;
            }

            set
            {
                m_showNonDefaultParameters = value;
                RaisePropertyChanged("ShowNonDefaultParameters");
            }
        }

        public bool ShowDefault
        {
            get
            {
                return m_isDefault;
            }

            set
            {
                m_isDefault = value;
                RaisePropertyChanged(nameof(ShowDefault));
            }
        }

        /// <summary>
        /// Setting a filter rebuilds the rows at once. No change notification is raised for Filter
        /// itself.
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

        #endregion Properties

        #region Public methods

        /// <summary>
        /// Stores the flag and passes it to every row currently in the map; rows built later do not
        /// receive it here.
        /// </summary>
        public void UpdateParameterEnableValue(bool enable)
        {
            m_operationRunning = enable;
            lock (m_updateToViewModel)
            {
                foreach (var dataViewModel in m_updateToViewModel.Values)
                {
                    dataViewModel.UpdateDisplayValue(enable);
                }
            }
        }

        /// <summary>
        /// Writes the default value of the port's NVS command item on its default module, then
        /// re-reads the visible rows. The write result is returned whether it succeeded or not, and
        /// a missing port gives a result carrying a message.
        /// </summary>
        public async Task<LORLEVEX.Utilities.Result> ResetToDefaults(int portNumber)
        {
            if (m_node.Ports.ContainsKey((byte)portNumber))
            {
                IDpiNvsCommandValue resetToDefaults = m_node.Ports[(byte)portNumber].DefaultModule.DeviceInfo.Parameters.NvsCommandWrite;
                LORLEVEX.Utilities.Result reset = (await DataExtensions.WriteAsync(resetToDefaults, resetToDefaults.Default.Value));
                UpdateItemsBeingRead();
                return reset;
            }
            else
            {
                return new LORLEVEX.Utilities.Result("Cannot reset port to defaults because the port does not exist");
            }
        }

        public bool OperationRunning
        {
            get
            {
                return m_operationRunning;
            }
        }

        /// <summary>
        /// Reading this also re-enables the list selector and forces the lazy rows to be built, so
        /// the first read can be costly.
        /// </summary>
        public bool HasEmptyItemCollection
        {
            get
            {
                m_listSelector.IsListSelectorEnabled = true;
                return (ParameterData.Count == 0);
            }
        }

        public string EmptyItemCollectionText
        {
            get { return Resources.ParameterList_NoParametersFound; }
        }

        public Guid FrameworkModalScope { get; set; }

        /// <summary>
        /// Builds a new list on every read, with one port number and family text pair per port;
        /// UpdatePortList raises its change notice.
        /// </summary>
        public List<Tuple<byte, string>> PortDescriptions
        {
            get
            {
                List<Tuple<byte, string>> ports = new List<Tuple<byte, string>>();

                foreach (var node in m_node.Ports)
                {
                    ports.Add(new Tuple<byte, string>(node.Key, node.Value.DefaultModule.DeviceInfo.FamilyText));
                }
                return ports;
            }
        }

        #endregion Public methods
    }
}
