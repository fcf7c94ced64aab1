/*
 * Drives a diagnostic-item list for a DSI node, made of a port list, one group of items per port
 * selection and a filtered set of rows. Choosing a port in the shared list selector rebuilds the
 * group list. Choosing a group, or setting Filter, rebuilds the rows through a lazily populated
 * collection. Each shown row is keyed by its model data in a dictionary, so reader callbacks can
 * find and refresh it. Only the rows inside VisibleParameters are handed to the diagnostic reader.
 * Port-arrangement and write-permission changes from the node rebuild the port list or refresh the
 * read-only state of existing rows.
 */
namespace LORLEVEX.ParameterComponents.DeviceObjects.DiagnosticItems
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using LORLEVEX.Model.Core;
    using
        LORLEVEX.Model.DSI
        ;
    using LORLEVEX.Model.DSI.Diagnostics;
    using LORLEVEX.Model.DSI.Node;
    using LORLEVEX.Model.DSI.Parameters;
    using LORLEVEX.Model.StdDrive.Node;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.Message;
    using LORLEVEX.Utilities.WPF;
    using LORLEVEX.ParameterComponents.DeviceObjects.GroupInfo;
    using LORLEVEX.ParameterComponents.DeviceObjects.Parameter;
    using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
    using LORLEVEX.ParameterComponents.DeviceObjects.PortInfo;
    using LORLEVEX.ParameterComponents.Properties;
    

    public class DsiDiagnosticItems : NotifyPropertyChanged, IParameters
    {
        /// <summary>
        /// Runs once per type, before any instance exists, so the resources are in place before a
        /// constructor runs.
        /// </summary>
        static DsiDiagnosticItems()
        {
            AddResourcesDictionaries();
        }

        private static void AddResourcesDictionaries()
        {
            ApplicationResources.EnsureApplicationResources("LORLEVEX.AOP.Bridge");
        }

        /// <summary>
        /// This constructor takes an IDeviceInput owner and does not create m_statusRefresh, so
        /// that field stays null in this case.
        /// </summary>
        public DsiDiagnosticItems(IDsiNode node, IDeviceInput owner)
        {
            m_node = node;
            this.m_deviceOwner = owner;

            // The collection is only built when ParameterData is first read, so
            // PopulateParameterCollection must not be reached before a group is selected.
            this.m_collection = new Lazy<IReadOnlyList<object>>(this.PopulateParameterCollection);

            // Refreshes the port list when the node's port arrangement changes, calling
            // PortsChanged only for changed data.
            m_portRefresh = SingleUpdater.Create((IChangingData<FullPortArrangement>)this.m_node.PortManagement, 
                Timeout.InfiniteTimeSpan, 
                this.PortsChanged);
            m_portRefresh.CallbackData = CallbackData.OnlyChanged;

            // Reads the model data of the visible rows. DiagnosticItemReader_Update maps each
            // change back to its row through m_updateToViewModel.
            m_diagnosticItemReader = new MultiUpdater(m_node);
            m_diagnosticItemReader.CallbackData = CallbackData.OnlyChanged;
            m_diagnosticItemReader.UpdateInterval = TimeSpan.Zero;
            m_diagnosticItemReader.MessagePriority = MessagePriority.Normal;
            m_diagnosticItemReader.Update += this.DiagnosticItemReader_Update;

            // A change in write permission refreshes the read-only state of rows that already
            // exist.
            m_node.CanWriteRefreshed += this.UpdateBasedOnCanWriteRefresh;

            // The handler is attached before UpdatePortList, so change notices from the first port
            // and group selection can reach ListSelector_PropertyChanged and cascade into the
            // group and row rebuild.
            m_listSelector.PropertyChanged += new PropertyChangedEventHandler(this.ListSelector_PropertyChanged);
            this.UpdatePortList(null);
        }

        /// <summary>
        /// This constructor matches the one above but keeps an IParametersHelper owner and also
        /// watches the common status of each module.
        /// </summary>
        public DsiDiagnosticItems(IDsiNode node, IParametersHelper owner)
        {
            m_node = node;
            this.m_owner = owner;

            this.m_collection = new Lazy<IReadOnlyList<object>>(this.PopulateParameterCollection);

            m_portRefresh = SingleUpdater.Create((IChangingData<FullPortArrangement>)this.m_node.PortManagement,
                Timeout.InfiniteTimeSpan,
                this.PortsChanged);
            m_portRefresh.CallbackData = CallbackData.OnlyChanged;

            this.CreateStatusUpdater();

            m_diagnosticItemReader = new MultiUpdater(m_node);
            m_diagnosticItemReader.CallbackData = CallbackData.OnlyChanged;
            m_diagnosticItemReader.UpdateInterval = TimeSpan.Zero;
            m_diagnosticItemReader.MessagePriority = MessagePriority.Normal;
            m_diagnosticItemReader.Update += this.DiagnosticItemReader_Update;

            m_node.CanWriteRefreshed += this.UpdateBasedOnCanWriteRefresh;

            m_listSelector.PropertyChanged += new PropertyChangedEventHandler(this.ListSelector_PropertyChanged);
            this.UpdatePortList(null);
        }

        private void CreateStatusUpdater()
        {
            // The status watcher is filled once from the ports present at construction. Ports
            // added later through a port change are not added here.
            m_statusRefresh = new MultiUpdater(m_node);
            m_statusRefresh.CallbackData = CallbackData.OnlyChanged;
            m_statusRefresh.Update += StatusUpdate;

            foreach (KeyValuePair<byte, IDsiModule> module in this.m_node.Ports)
            {
                var controlIo  = module.Value.ControlIo;
                // Modules whose ControlIo has no CommonStatus are skipped, so they never trigger a
                // read-only refresh.
                if (controlIo.CommonStatus.IsNotNull())
                {
                    m_statusRefresh.Items.Add(controlIo.CommonStatus);
                }
            }
        }

        private void StatusUpdate(object sender, UpdaterEventArgs e)
        {
            // The read-only refresh runs once for each changed status in the batch, so three
            // changed modules refresh every row three times.
            foreach (UpdateInfo value in e.CurrentUpdates)
            {
                if (value.IsDataChanged)
                {
                    this.UpdateBasedOnCanWriteRefresh(this, EventArgs.Empty);
                }
            }
        }

        public System.Windows.Input.ICommand ShowNonDefaultParameters
        {
            get
            {
                return this.m_showNonDefaultDiagnosticItems;
            }

            set
            {
                this.m_showNonDefaultDiagnosticItems = value;
                this.RaisePropertyChanged(nameof(this.ShowNonDefaultParameters));
            }
        }

        public bool ShowDefault
        {
            get { return this.m_showDefault; }
            // Setting this does not rebuild the rows. The new value applies at the next rebuild,
            // such as a Filter or group change.
            set
            {
                this.m_showDefault = value;
                this.RaisePropertyChanged(nameof(this.ShowDefault));
            }
        }
       
        public string Filter 
        { 
            get
            {
                return this.m_filter;
            }

            // Each assignment rebuilds the row collection, even if the value is unchanged. No
            // change notice is raised for Filter itself.
            set
            {
                this.m_filter = value; 
                this.UpdateSelectedGroupParameters();
            }
        }

        private void UpdateBasedOnCanWriteRefresh(object sender, EventArgs e)
        {
            // Checking IsValueCreated avoids forcing the lazy collection to populate just to
            // refresh read-only flags.
            if (this.m_collection.IsValueCreated)
            {
                foreach (DsiParameterDataDisplay row in this.ParameterData)
                {
                    row.UpdateReadOnlyFromModel();
                }
            }
        }

        private void DiagnosticItemReader_Update(object sender, UpdaterEventArgs e)
        {
            foreach (UpdateInfo update in e.CurrentUpdates)
            {
                // Updates for data no longer shown are ignored, for example ones left over from
                // before the last rebuild.
                if (this.m_updateToViewModel.TryGetValue(update.ChangingData, out DsiParameterDataDisplay viewModel))
                {
                    viewModel.UpdateFromModel();
                }
            }
        }

        private void ListSelector_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // A new port needs a new group list, and setting the group then triggers the row
                // rebuild through the SelectedGroup case.
                case "SelectedPort":
                    this.UpdateGroupList();
                    break;

                case "SelectedGroup":
                    this.UpdateSelectedGroupParameters();
                    break;
            }
        }

        private ConfiguredTaskAwaitable<Result> UpdatePortsChanged(
            UpdateInfo updateInfo)
        {
            // Runs on the calling thread; the outcome is wrapped as a Result.
            var portsTask = new Task(() =>
            {
                // This holds the port to reselect once the list is rebuilt. Null selects the All
                // Ports entry.
                byte? selectedPort = null;

                //// Store the port number of the currently selected port
                if (m_listSelector.SelectedPort is StdDrivePortInfo current)
                {
                    // The cast assumes that every StdDrivePortInfo in this selector wraps a
                    // DsiPortInfo. The All Ports entry does, with a null PortNumber.
                    DsiPortInfo portInfo = (DsiPortInfo)current.PortInfo;
                    selectedPort = portInfo.PortNumber;

                    // A null PortNumber (All Ports) makes this test false, so no remapping happens
                    // for it.
                    if (selectedPort >= 0)
                    {
                        // This looks for a change whose OriginalPort is the selected port and
                        // follows it to NewPort. For example, a module moved from port 2 to port 4
                        // gives 4.
                        FullPortArrangement portManage = ((Datum<FullPortArrangement>)updateInfo.Data).Value;
                        var portChange =
                            portManage.Changes.FirstOrDefault(c => c.OriginalPort == portInfo.PortNumber);
                        if (portChange.IsNotNull())
                        {
                            selectedPort = portChange.NewPort;
                        }
                    }
                }

                //// If more than one port exists (mixing module in bottom slot)
                if (m_node.Ports.Count > 1)
                {
                    //// Treat the first port separately
                    selectedPort = null;
                    // With more than one port, any remapped number is dropped and All Ports is
                    // selected.
                    UpdatePortList(selectedPort);
                }
                else
                {
                    //// If the From-Port no longer exists, then use the first one
                    UpdatePortList(selectedPort);
                }
            });
            // RunSynchronously runs the body on the calling thread before returning, so the port
            // list is rebuilt by the time the awaitable is produced.
            portsTask.RunSynchronously();
            // The finished task is wrapped so that its outcome is reported as a Result.
            return LongTask.AsResult(portsTask, true);
        }

        private async void PortsChanged(Datum<FullPortArrangement> value, UpdateInfo updateInfo)
        {
            // Port changes that arrive after the node is disposed are skipped, so the list is not
            // rebuilt for a disposed node.
            if (!m_node.IsDisposed)
            {
                await UpdatePortsChanged(updateInfo);
            }
        }

        /// <summary>
        /// Update the port list
        /// </summary>
        /// <param name="portNumber">If specified, the port to select</param>
        private void UpdatePortList(byte? portNumber)
        {
            // The list always starts with an All Ports entry, whose PortNumber and Module are
            // null, followed by one entry per node port.
            ObservableCollection<object> portList = new ObservableCollection<object>();

            string allPorts = Resources.AllPorts;
            StdDrivePortInfo allPortsItem =
                new StdDrivePortInfo(
                    allPorts,
                    new DsiPortInfo
                    {
                        PortNumber = null,
                        Module = null
                    });
            portList.Add(allPortsItem);

            // The default is All Ports. A null portNumber never equals a byte key, so it always
            // keeps this default.
            StdDrivePortInfo selectedPort = allPortsItem;
            foreach (var module in m_node.Ports)
            {
                //// Add port to the collection
                StdDrivePortInfo item = new StdDrivePortInfo(
                     module.Key.ToLocalString() + " - " + module.Value.DeviceInfo.FamilyText,
                     new DsiPortInfo
                     {
                         PortNumber = module.Key,
                         Module = module.Value
                     });
                portList.Add(item);

                //// Determine if this is the currently selected port
                if (portNumber == module.Key)
                {
                    selectedPort = item;
                }
            }

            //// If only one port exists
            //// Remove the All Ports option
            if (portList.Count == 2)
            {
                // A count of two means a single real port. All Ports is removed and that port is
                // selected, whatever portNumber asked for.
                portList.RemoveAt(0);
                selectedPort = (StdDrivePortInfo)portList[0];
            }

            //// Set the parameter list selector port collection and selected port
            m_listSelector.AvailablePorts = portList;
            // Setting SelectedPort after AvailablePorts lets any selector notice reach
            // UpdateGroupList with the new list in place.
            m_listSelector.SelectedPort = selectedPort;

            // Both notices make bound views re-read values that depend on the port set.
            this.RaisePropertyChanged("HasEmptyItemCollection");
            this.RaisePropertyChanged("PortDescriptions");
        }

        private void UpdateGroupList()
        {
            StdDrivePortInfo selectedPort = (StdDrivePortInfo)m_listSelector.SelectedPort;
            IModule selectedPortModule = null;
            if (selectedPort.IsNotNull() &&
                selectedPort.PortInfo.IsNotNull())
            {
                // For the All Ports entry, Module is null, so GetAllDiagnostics gathers items from
                // every port.
                selectedPortModule = ((DsiPortInfo)selectedPort.PortInfo).Module;
            }

            ObservableCollection<object> groupList = new ObservableCollection<object>();

            //// Add All Diagnostics to group list
            StdDriveGroupInfo groupInfo = new StdDriveGroupInfo(
                Resources.AllParameters,
                this.GetAllDiagnostics(selectedPortModule),
                null);

            groupList.Add(groupInfo);
          
            //// Reset the parameter list selector group collection and select the first group
            m_listSelector.AvailableGroups = groupList;
            // Setting SelectedGroup can trigger UpdateSelectedGroupParameters through the selector
            // handler, which rebuilds the rows.
            m_listSelector.SelectedGroup = groupInfo;

            //// Update displayed group in the Parameter List
            groupInfo.IsSelected = true;
            this.RaisePropertyChanged("HasEmptyItemCollection");
        }

        /// <summary>
        /// Updates the selected group parameters.
        /// </summary>
        public void UpdateSelectedGroupParameters()
        {
            // The old row map is cleared so reader updates for rows that are gone no longer match.
            this.m_updateToViewModel.Clear();
            // A fresh Lazy discards the old rows. UpdateItemsBeingRead below reads ParameterData,
            // so it is populated right away.
            this.m_collection = new Lazy<IReadOnlyList<object>>(this.PopulateParameterCollection);
            this.RaisePropertyChanged(nameof(this.ParameterData));
            this.RaisePropertyChanged("HasEmptyItemCollection");

            this.UpdateItemsBeingRead();
        }

        private IReadOnlyList<object> PopulateParameterCollection()
        {
            var parameters = new ObservableCollection<object>();
            // The map is cleared again because the Lazy may also be built from other callers, such
            // as HasEmptyItemCollection.
            this.m_updateToViewModel.Clear();

            // A selected group must exist. The group from UpdateGroupList always wraps a
            // DsiGroupInfo.
            DsiGroupInfo selectedGroup = (DsiGroupInfo)((StdDriveGroupInfo)this.m_listSelector.SelectedGroup).GroupInfo;

            foreach (IDsiParameterItem item in selectedGroup.Items)
            {
                // A row object is created for every item, even ones that are filtered out, because
                // the filter tests its display fields.
                DsiParameterDataDisplay viewModelValue = new DsiParameterDataDisplay(this, item);
                if (!this.ShouldDisplayParameterData(viewModelValue))
                {
                    continue;
                }

                parameters.Add(viewModelValue);
                // Rows are keyed by AnyInstanceData. Two shown items with the same key would make
                // Dictionary.Add throw.
                this.m_updateToViewModel.Add(item.AnyInstanceData, viewModelValue);
            }

            return parameters;
        }

        private bool ShouldDisplayParameterData(DsiParameterDataDisplay data)
        {
            // The text filter applies first, even when ShowDefault is true. A null or empty Filter
            // lets every row through this step.
            if (!string.IsNullOrEmpty(this.Filter) && !this.FilteredData(data))
            {
                return false;
            }

            if (this.ShowDefault)
            {
                return true;
            }
            else
            {
                // With ShowDefault false, a row is shown only if it has a value, that value is not
                // default, and the instance can write. A read-only row with a non-default value is
                // hidden.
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
            }

            return true;
        }

        private bool FilteredData(DsiParameterDataDisplay data)
        {
            // Despite the variable name, this uses the current culture.
            CultureInfo invariantCulture = System.Globalization.CultureInfo.CurrentCulture;
            // This is a case-insensitive substring match on port, number, name or units. For
            // example, the filter "amp" matches units of "Amps".
            return invariantCulture.CompareInfo.IndexOf(data.Port.ToLocalString(), this.m_filter, CompareOptions.IgnoreCase) >= 0 ||
            invariantCulture.CompareInfo.IndexOf(data.Number.ToLocalString(), this.m_filter, CompareOptions.IgnoreCase) >= 0 ||
            invariantCulture.CompareInfo.IndexOf(data.Name, this.m_filter, CompareOptions.IgnoreCase) >= 0 ||
            invariantCulture.CompareInfo.IndexOf(data.Units, this.m_filter, CompareOptions.IgnoreCase) >= 0;
        }

        private DsiGroupInfo GetAllDiagnostics(IModule module)
        {
            // With a module, only that module's diagnostic items are taken. Without one, the items
            // of all ports are joined in the order the node enumerates them.
            if (module.IsNotNull())
            {
                List<IDsiParameterItem> diagnosticList = new List<IDsiParameterItem>();

                IDsiDiagnosticsClass parameters = module.Data.GetValue<IDsiDiagnosticsClass>();

                foreach (IDsiParameterItem diagItem in parameters.Items.Values)
                {
                    diagnosticList.Add(diagItem);
                }

                // FileNumber and GroupNumber are left at 0.
                var groupInfo = new DsiGroupInfo
                {
                    Items = diagnosticList
                };

                return groupInfo;
            }
            else
            {
                List<IDsiParameterItem> diagnosticList = new List<IDsiParameterItem>();
                foreach (var mod in m_node.Ports)
                {
                    IDsiDiagnosticsClass parameters = mod.Value.Data.GetValue<IDsiDiagnosticsClass>();
                    foreach (IDsiParameterItem diagItem in parameters.Items.Values)
                    {
                        diagnosticList.Add(diagItem);
                    }
                }

                var groupInfo = new DsiGroupInfo
                {
                    Items = diagnosticList
                };

                return groupInfo;
            }
        }

        private void UpdateItemsBeingRead()
        {
            var itemsToBeRead = new List<IChangingData>();
            // The loop covers the visible range, cut off at the row count. With Start 10, End 19
            // and 15 rows, it covers indices 10 to 14. The initial range (0, -1) covers nothing.
            for (int i = this.m_visibleDiagnosticItems.Start; 
                i <= this.m_visibleDiagnosticItems.End && i < this.ParameterData.Count; 
                i++)
            {
                var viewModel = (DsiParameterDataDisplay)this.ParameterData[i];
                itemsToBeRead.Add(viewModel.ParameterItem.AnyInstanceData);
                // Each visible row is refreshed now, so it shows the current model value before
                // the reader reports any change.
                viewModel.UpdateFromModel();
            }

            // Only the visible rows are read. Rows that scroll out of view stop being updated.
            this.m_diagnosticItemReader.Items.ResetCollectionTo(itemsToBeRead);
        }

        /// <summary>
        /// Reading this forces PopulateParameterCollection the first time after each rebuild.
        /// </summary>
        public IReadOnlyList<object> ParameterData => this.m_collection.Value;

        public Range<int> VisibleParameters
        {
            [DebuggerStepThrough]
            get
            {
                return this.m_visibleDiagnosticItems;
            }

            set
            {
                // The view sets this as it scrolls, and each change re-targets the reader.
                this.m_visibleDiagnosticItems = value;
                this.RaisePropertyChanged(nameof(this.VisibleParameters));
                this.UpdateItemsBeingRead();
            }
        }

        public object ListSelector => m_listSelector;

        public void UpdateParameterEnableValue(bool enable)
        {
            // m_operationRunning changes whether the offline message is written and is exposed
            // through OperationRunning.
            this.m_operationRunning = enable;
            foreach (DsiParameterDataDisplay viewModelValue in this.m_updateToViewModel.Values)
            {
                viewModelValue.UpdateDisplayValue(enable);
            }

            if (this.m_operationRunning)
            {
                // While an operation runs, the empty-list text is blanked.
                this.m_emptyItemCollectionText = string.Empty;
                this.RaisePropertyChanged(nameof(this.EmptyItemCollectionText));
            }
            else
            {
                // When the operation ends, this notice makes bound views re-read
                // HasEmptyItemCollection, whose getter sets the text again.
                this.RaisePropertyChanged("HasEmptyItemCollection");
            }
        }

        public bool OperationRunning
        {
            get { return this.m_operationRunning; }
        }

        public bool HasEmptyItemCollection
        {
            // The getter has side effects: it sets EmptyItemCollectionText and enables or disables
            // the list selector.
            get
            {
                // When offline, this returns true even if rows exist.
                // UpdateOnlineEmptyItemCollectionText writes the offline message.
                if (this.m_node.Connection.IsOffline())
                {
                    this.UpdateOnlineEmptyItemCollectionText();
                    return true;
                }
                else
                {
                    this.UpdateOfflineEmptyItemCollectionText();
                    // When online, reading ParameterData may populate the lazy row collection.
                    return this.ParameterData.Count == 0;
                }
            }
        }

        public string EmptyItemCollectionText => this.m_emptyItemCollectionText;

        public Guid FrameworkModalScope { get; set; }

        public List<Tuple<byte, string>> PortDescriptions
        {
            get
            {
                // A new list is built on every read, one entry per port with its key and family
                // text.
                var portInfo = new List<Tuple<byte, string>>();

                foreach (KeyValuePair<byte, IDsiModule> module in this.m_node.Ports)
                {
                    portInfo.Add(new Tuple<byte, string>(module.Key, module.Value.DeviceInfo.FamilyText));
                }

                return portInfo;
            }
        }

        private void UpdateOnlineEmptyItemCollectionText()
        {
            // While an operation runs, the existing text is kept, but the selector is still
            // disabled.
            if (!this.OperationRunning)
            {
                this.m_emptyItemCollectionText = Resources.DiagnosticItemList_IsOffline;
                this.RaisePropertyChanged(nameof(this.EmptyItemCollectionText));
            }

            this.m_listSelector.IsListSelectorEnabled = false;
        }

        private void UpdateOfflineEmptyItemCollectionText()
        {
            // Sets the text for an empty list while connected and re-enables the selector.
            this.m_emptyItemCollectionText = Resources.DiagnosticItemList_NoDiagnosticItemsFound;
            this.RaisePropertyChanged(nameof(this.EmptyItemCollectionText));

            this.m_listSelector.IsListSelectorEnabled = true;
        }

        private Lazy<IReadOnlyList<object>> m_collection;

        /// <summary>
        /// True means every item passing the text filter is shown at first.
        /// </summary>
        private bool m_showDefault = true;

        private IDsiNode m_node;

        /// <summary>
        /// The object to manage refreshing port info because of a change to the port arrangement
        /// </summary>
        private SingleUpdater m_portRefresh;

        /// <summary>
        /// The object to manage refreshing module statuses
        /// </summary>
        private MultiUpdater m_statusRefresh;

        /// <summary>
        /// Null at first, which turns text filtering off.
        /// </summary>
        private string m_filter;

        private MultiUpdater m_diagnosticItemReader;

        /// <summary>
        /// This maps each shown row's model data to its row. It is cleared on every rebuild and
        /// filled by PopulateParameterCollection.
        /// </summary>
        private Dictionary<IChangingData, DsiParameterDataDisplay> m_updateToViewModel = new Dictionary<IChangingData, DsiParameterDataDisplay>();

        private StdDriveParameterListSelector m_listSelector = new StdDriveParameterListSelector();

        private ICommand m_showNonDefaultDiagnosticItems;

        /// <summary>
        /// (0, -1) is an empty range, so no item is read until the view sets VisibleParameters.
        /// </summary>
        private Range<int> m_visibleDiagnosticItems = new Range<int>(0, -1);

        private bool m_operationRunning;

        private string m_emptyItemCollectionText;

        /// <summary>
        /// The object is for the parameter to interact with the GUI
        /// </summary>
        private IParametersHelper m_owner = null;

        /// <summary>
        /// The object is for the parameter to interact with the GUI
        /// </summary>
        private IDeviceInput m_deviceOwner = null;

        public async Task<Result> ResetToDefaults(int portNumber)
        {
            // portNumber is cast to byte. In the default unchecked context, 258 becomes 2, so an
            // out-of-range value can match another port.
            if (this.m_node.Ports.ContainsKey((byte)portNumber))
            {
                //// write to the DSI Device Info object
                return await DataExtensions.WriteAsync(this.m_node.Ports[(byte)portNumber].DeviceInfo.ResetToDefaults, true);
            }
            else
            {
                // A missing port returns a Result carrying this message and writes nothing.
                return new Result("Cannot reset port to defaults because the port does not exist"); 
            }
        }
    }
}
