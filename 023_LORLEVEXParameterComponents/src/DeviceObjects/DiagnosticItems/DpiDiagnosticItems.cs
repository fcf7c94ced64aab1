/*
 * Shows a DPI node's diagnostic items as a list of display rows that can be narrowed by port and
 * by a text filter, and keeps live values current only for the rows in view. Changes flow in a
 * chain. A port arrangement change rebuilds the port list, and setting the selector's SelectedPort
 * rebuilds the group list. Setting SelectedGroup then rebuilds the lazily created row collection
 * and the map from model data to rows. The visible range decides which model items the
 * MultiUpdater reads, and each reader update is sent through that map to its row. Status and
 * can-write refreshes only update the read-only state of rows that already exist.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.ParameterComponents.DeviceObjects.GroupInfo;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.DeviceObjects.PortInfo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.DeviceObjects.DiagnosticItems
{
	/// <summary>
	/// Is exposed as an IParameters source whose bindable state is ParameterData,
	/// VisibleParameters, ListSelector, Filter and the empty-list text.
	/// </summary>
	public class DpiDiagnosticItems : NotifyPropertyChanged, IParameters
	{
		/// <summary>
		/// The collection is replaced on each rebuild and only filled when ParameterData is first
		/// read, so code that must not force a build checks IsValueCreated first.
		/// </summary>
		private Lazy<IReadOnlyList<object>> m_collection;

		private IDpiNode m_node;

        private SingleUpdater m_portRefresh;
        private SingleUpdater m_statusRefresh;

		/// <summary>
		/// Maps each row's AnyInstanceData to its row so reader updates can find it. Dictionary.Add
		/// throws if two displayed items share the same data.
		/// </summary>
		private Dictionary<IChangingData, DpiParameterDataDisplay> m_updateToViewModel = new Dictionary<IChangingData, DpiParameterDataDisplay>();
		/// <summary>
		/// When true, every item that passes the text filter is shown, including default and
		/// read-only ones.
		/// </summary>
		private bool m_isDefault = true;
		private string m_filter;

		private MultiUpdater m_diagnosticItemReader;
		/// <summary>
		/// Start 0 and End -1 make an empty range, so nothing is read until the view sets
		/// VisibleParameters.
		/// </summary>
		private Range<int> m_visibleDiagnosticItems = new Range<int>(0, -1);

		private StdDriveParameterListSelector m_listSelector = new StdDriveParameterListSelector();
		private ICommand m_showNonDefaultDiagnosticItems;

		private bool m_operationRunning;
		private string m_emptyItemCollectionText;

		public DpiDiagnosticItems(IDpiNode node)
		{
			m_node = node;

			m_collection = new Lazy<IReadOnlyList<object>>(PopulateParameterCollection);

            m_portRefresh = SingleUpdater.Create<FullPortArrangement>(m_node.PortManagement, System.Threading.Timeout.InfiniteTimeSpan, PortsChanged);
            m_portRefresh.CallbackData = CallbackData.OnlyChanged;

            // The status updater exists only when the primary module has CommonStatus, so
            // m_statusRefresh can stay null.
            CreateStatusUpdater();

			m_diagnosticItemReader = new MultiUpdater(m_node);
			m_diagnosticItemReader.CallbackData = CallbackData.OnlyChanged;
			// A zero interval at low message priority is used for reading the visible diagnostic
			// values.
			m_diagnosticItemReader.UpdateInterval = TimeSpan.Zero;
			m_diagnosticItemReader.MessagePriority = LORLEVEX.Utilities.Message.MessagePriority.Low;
			m_diagnosticItemReader.Update += DiagnosticItemReader_Update;

			node.CanWriteRefreshed += UpdateBasedOnCanWriteRefresh;

			m_listSelector.PropertyChanged += ListSelector_PropertyChanged;

			// This runs after the selector handler is hooked, so selecting the initial port goes
			// on to build the group and parameter lists.
			UpdatePortList();
		}

        private void CreateStatusUpdater()
        {
            IDpiControlIoClass coreControlIo = m_node.PrimaryModule.ControlIo;
            if (coreControlIo.CommonStatus.IsNotNull())
            {
                m_statusRefresh = SingleUpdater.Create<StdDriveCommonStatuses>(coreControlIo.CommonStatus, TimeSpan.FromSeconds(1), StatusChanged);
                m_statusRefresh.CallbackData = CallbackData.OnlyChanged;
            }
        }

        private void StatusChanged(Datum<StatusFeedback> obj)
        {
            UpdateBasedOnCanWriteRefresh(this, EventArgs.Empty);
        }

		static DpiDiagnosticItems()
		{
			AddResourcesDictionaries();
		}

		private static void AddResourcesDictionaries()
		{
			ApplicationResources.EnsureApplicationResources("LORLEVEX.AOP.Bridge");
		}

		/// <summary>
		/// Refreshes the read-only state of every built row. If the collection has never been
		/// built, it does nothing rather than forcing a build.
		/// </summary>
		private void UpdateBasedOnCanWriteRefresh(object sender, EventArgs e)
		{
			if (m_collection.IsValueCreated)
			{
				foreach (DpiParameterDataDisplay data in ParameterData)
				{
					data.UpdateReadOnlyFromModel();
				}
			}
		}

		/// <summary>
		/// Port and group selection form a cascade. A new port rebuilds the group list, whose new
		/// selection rebuilds the rows.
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
			}
		}

		/// <summary>
		/// Tries to keep the selection across renumbering. If the selected port was moved (for
		/// example from 2 to 5), portNumber becomes 5 and entry 5 is reselected. This number is
		/// only passed on when the node has at most one port; otherwise the list is rebuilt with no
		/// number, which selects the all-ports entry.
		/// </summary>
		private void UpdatePortsChanged(Datum<FullPortArrangement> updateData)
		{
			byte? portNumber = null;
			StdDrivePortInfo selectedPort = m_listSelector.SelectedPort as StdDrivePortInfo;
			if (selectedPort.IsNotNull())
			{
				DpiPortInfo info = (DpiPortInfo)selectedPort.PortInfo;

				if (info.DpiPort.IsNotNull())
				{
					// If no change names the selected port, FirstOrDefault gives null and
					// portNumber stays null.
					PortChange portChange = updateData.Value.Changes.FirstOrDefault(c => c.OriginalPort == info.DpiPort.Number);

					if (portChange.IsNotNull())
					{
						portNumber = portChange.NewPort;
					}
				}
			}

			if (m_node.Ports.Count > 1)
			{
				UpdatePortList();
			}
			else
			{
				UpdatePortList(portNumber);
			}
		}

        private void PortsChanged(Datum<FullPortArrangement> obj, UpdateInfo updateInfo)
        {
            // Ignores arrangement callbacks once the node is disposed.
            if (!m_node.IsDisposed)
            {
                UpdatePortsChanged(obj);
            }
        }

		private void StatusChanged(Datum<StdDriveCommonStatuses> obj)
		{
			UpdateBasedOnCanWriteRefresh(this, EventArgs.Empty);
		}

		/// <summary>
		/// The first entry is an all-ports entry with a null DpiPort, and it stays selected unless
		/// a port key equals portNumber. With exactly one real port (two entries), that entry is
		/// removed and the single port is selected whatever portNumber was. With no ports, only the
		/// all-ports entry remains.
		/// </summary>
		private void UpdatePortList(byte? portNumber = null)
		{
			ObservableCollection<object> ports = new ObservableCollection<object>();

			StdDrivePortInfo selectedPort = new StdDrivePortInfo(Properties.Resources.AllPorts, new DpiPortInfo() { DpiPort = null });
			ports.Add(selectedPort);

			foreach (var p in m_node.Ports)
			{
                StdDrivePortInfo portInfo = new StdDrivePortInfo($"{p.Key.ToLocalString()} - {p.Value.DefaultModule.DeviceInfo.FamilyText}", new DpiPortInfo() { DpiPort = p.Value });
				ports.Add(portInfo);

				if (portNumber == p.Key)
				{
					selectedPort = portInfo;
				}
			}

			if (ports.Count == 2)
			{
				ports.RemoveAt(0);

				selectedPort = (StdDrivePortInfo)ports[0];
			}

			m_listSelector.AvailablePorts = ports;

			m_listSelector.SelectedPort = selectedPort;

			RaisePropertyChanged(nameof(HasEmptyItemCollection));
			RaisePropertyChanged(nameof(PortDescriptions));
		}

		private void UpdateGroupList()
		{
			StdDrivePortInfo portInfo = (StdDrivePortInfo)m_listSelector.SelectedPort;
			IDpiPort dpiPort = null;

			// SelectedPort may be null or not a StdDrivePortInfo. In that case dpiPort stays null
			// and the group covers all ports.
			if (portInfo.IsNotNull() && portInfo.PortInfo.IsNotNull())
			{
				dpiPort = ((DpiPortInfo)portInfo.PortInfo).DpiPort;
			}
			ObservableCollection<object> groups = new ObservableCollection<object>();

			// Only one group is offered. It holds every diagnostic item of the selected port, or
			// of all ports when dpiPort is null.
			StdDriveGroupInfo selectedGroup = new StdDriveGroupInfo(Properties.Resources.AllParameters, GetAllParameters(dpiPort), null);
			groups.Add(selectedGroup);

			m_listSelector.AvailableGroups = groups;

			// Setting SelectedGroup fires the selector handler, which rebuilds the rows.
			m_listSelector.SelectedGroup = selectedGroup;
			selectedGroup.IsSelected = true;

			RaisePropertyChanged(nameof(HasEmptyItemCollection));
		}

		/// <summary>
		/// Replaces the lazy collection and notifies the view, then builds the reader set.
		/// UpdateItemsBeingRead reads ParameterData, so the new collection is built here if no
		/// binding has built it yet.
		/// </summary>
		public void UpdateSelectedGroupParameters()
		{
			m_updateToViewModel.Clear();

			m_collection = new Lazy<IReadOnlyList<object>>(PopulateParameterCollection);

			RaisePropertyChanged(nameof(ParameterData));
			RaisePropertyChanged(nameof(HasEmptyItemCollection));

			UpdateItemsBeingRead();
		}

		/// <summary>
		/// Needs SelectedGroup to be a StdDriveGroupInfo wrapping a DpiGroupInfo, or the casts
		/// throw. Each item that passes ShouldDisplayParameterData becomes a row and a map entry.
		/// </summary>
		private IReadOnlyList<object> PopulateParameterCollection()
		{
			ObservableCollection<object> parameters = new ObservableCollection<object>();
			m_updateToViewModel.Clear();

			DpiGroupInfo groupInfo = (DpiGroupInfo)((StdDriveGroupInfo)m_listSelector.SelectedGroup).GroupInfo;

			foreach (IDpiBasicParameterItem parameter in groupInfo.Items)
			{
				DpiParameterDataDisplay paramData = new DpiParameterDataDisplay(this, parameter);

				if (!ShouldDisplayParameterData(paramData))
				{
					continue;
				}

				parameters.Add(paramData);
				m_updateToViewModel.Add(parameter.AnyInstanceData, paramData);
			}

			return parameters;

		}

		/// <summary>
		/// The text filter is checked first, so a non-matching row is hidden even when ShowDefault
		/// is true. When ShowDefault is false, only rows with a non-null value that is neither
		/// default nor read-only are shown.
		/// </summary>
		private bool ShouldDisplayParameterData(DpiParameterDataDisplay data)
		{

			if ((Filter.IsNotNull() && Filter != string.Empty && !FilteredData(data)))
			{
				return false;
			}
			else if (ShowDefault)
			{
				return true;
			}
			else if (data.Value.IsNull())
			{
				return false;
			}
			else if (data.Value.IsDefault)
			{
				return false;
			}
			else if (data.Value.IsReadOnly)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Does a case-insensitive substring match in the current culture against port, number,
		/// name and units. For example, filter "temp" matches a name containing "Temperature".
		/// </summary>
		private bool FilteredData(DpiParameterDataDisplay data)
		{
			CultureInfo info = CultureInfo.CurrentCulture;

			return (info.CompareInfo.IndexOf(data.Port.ToLocalString(), m_filter, CompareOptions.IgnoreCase) >= 0 ||
					info.CompareInfo.IndexOf(data.Number.ToLocalString(), m_filter, CompareOptions.IgnoreCase) >= 0 ||
					info.CompareInfo.IndexOf(data.Name, m_filter, CompareOptions.IgnoreCase) >= 0 ||
					info.CompareInfo.IndexOf(data.Units, m_filter, CompareOptions.IgnoreCase) >= 0);
		}

		/// <summary>
		/// A null port means the all-ports entry, so items from every node port are gathered in the
		/// node's port order.
		/// </summary>
		private DpiGroupInfo GetAllParameters(IDpiPort dpiPort)
		{
			if (dpiPort.IsNotNull())
			{
				List<IDpiBasicParameterItem> paramArray = new List<IDpiBasicParameterItem>();
				AddDiagnosticItems(dpiPort, ref paramArray);

				return new DpiGroupInfo() { Items = paramArray };
			}
			else
			{
				List<IDpiBasicParameterItem> paramArray = new List<IDpiBasicParameterItem>();
				foreach (IDpiPort port in m_node.Ports.Values)
				{
					AddDiagnosticItems(port, ref paramArray);
				}
				return new DpiGroupInfo() { Items = paramArray };
			}

		}

		/// <summary>
		/// Appends the diagnostics of the real module and then the virtual module. Either module
		/// may be absent.
		/// </summary>
		private void AddDiagnosticItems(IDpiPort dpiPort, ref List<IDpiBasicParameterItem> items)
		{
			if (dpiPort.Real.IsNotNull())
			{
				IDpiDiagnosticsClass moduleDiagnostics = dpiPort.Real.Diagnostics;
				items.AddRange(dpiPort.Real.Diagnostics.Items.Values.Select(a => a));
			}
			if (dpiPort.Virtual.IsNotNull())
			{
				IDpiDiagnosticsClass moduleDiagnostics = dpiPort.Virtual.Diagnostics;
				items.AddRange(dpiPort.Virtual.Diagnostics.Items.Values.Select(a => a));
			}
		}

		/// <summary>
		/// Updates for data that has no row in the map, such as rows hidden by the filter, are
		/// ignored.
		/// </summary>
		private void DiagnosticItemReader_Update(object sender, UpdaterEventArgs e)
		{
			foreach (UpdateInfo info in e.CurrentUpdates)
			{
				if (m_updateToViewModel.TryGetValue(info.ChangingData, out DpiParameterDataDisplay viewModel))
				{
					viewModel.UpdateFromModel();
				}
			}
		}

		/// <summary>
		/// Writes the LoadDefaults NVS command to the port's default module. An unknown port gives
		/// a failed Result instead of an exception.
		/// </summary>
		public async Task<Result> ResetToDefaults(int portNumber)
		{
			if (m_node.Ports.ContainsKey((byte)portNumber))
			{
				return await DataExtensions.WriteAsync(m_node.Ports[(byte)portNumber].DefaultModule.DeviceInfo.Parameters.NvsCommandWrite, LORLEVEX.Model.DPI.Parameters.NVSWriteCommand.LoadDefaults);
			}
			return new Result("Cannot reset port to defaults because the port does not exist");
		}

		/// <summary>
		/// Walks Start to End inclusive, capped by the row count. For example, a range of 10..19
		/// with 15 rows covers rows 10–14. Those rows are refreshed at once and become the reader's
		/// whole item set.
		/// </summary>
		private void UpdateItemsBeingRead()
		{
			List<IChangingData> visibleChanges = new List<IChangingData>();
			for (int i = m_visibleDiagnosticItems.Start; i <= m_visibleDiagnosticItems.End && i < ParameterData.Count; ++i)
			{
				DpiParameterDataDisplay viewModel = (DpiParameterDataDisplay)ParameterData[i];
				visibleChanges.Add((IChangingData)viewModel.ParameterItem.AnyInstanceData);
				viewModel.UpdateFromModel();
			}

			m_diagnosticItemReader.Items.ResetCollectionTo(visibleChanges);
		}

		public IReadOnlyList<object> ParameterData
		{
			get
			{
				return m_collection.Value;
			}
		}

		/// <summary>
		/// Each new range resets which items the reader polls.
		/// </summary>
		public Range<int> VisibleParameters
		{
			[DebuggerStepThrough]
			get
			{
				return m_visibleDiagnosticItems;
			}
			set
			{
				m_visibleDiagnosticItems = value;
				RaisePropertyChanged(nameof(VisibleParameters));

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
				return m_showNonDefaultDiagnosticItems;
			}
			set
			{
				m_showNonDefaultDiagnosticItems = value;
				RaisePropertyChanged(nameof(ShowNonDefaultParameters));
			}
		}

		/// <summary>
		/// The setter only raises a notification. ShouldDisplayParameterData reads this value when
		/// the collection is next rebuilt.
		/// </summary>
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
		/// Every assignment rebuilds the rows at once.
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
		/// While an operation runs, the empty-list text is cleared. When it ends, notifying
		/// HasEmptyItemCollection makes its getter set the text again.
		/// </summary>
		public void UpdateParameterEnableValue(bool enable)
		{
			m_operationRunning = enable;

			foreach (var value in m_updateToViewModel.Values)
			{
				value.UpdateDisplayValue(enable);
			}

			if (m_operationRunning)
			{
				m_emptyItemCollectionText = string.Empty;
				RaisePropertyChanged(nameof(EmptyItemCollectionText));
			}
			else
			{
				RaisePropertyChanged(nameof(HasEmptyItemCollection));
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
		/// The getter has side effects: it sets the empty-list text and enables or disables the
		/// selector. When offline it always reports empty and disables the selector. When online it
		/// reports empty only with zero rows.
		/// </summary>
		public bool HasEmptyItemCollection
		{
			get
			{
				if (m_node.Connection.IsOffline())
				{
					UpdateOnlineEmptyItemCollectionText();
					return true;
				}
				else
				{
					UpdateOfflineEmptyItemCollectionText();
					return ParameterData.Count == 0;
				}
			}
		}

		public string EmptyItemCollectionText
		{
			get
			{
				return m_emptyItemCollectionText;
			}
		}

		public Guid FrameworkModalScope { get; set; }

		/// <summary>
		/// Builds a new list on each read, with one tuple per node port.
		/// </summary>
		public List<Tuple<byte, string>> PortDescriptions
		{
			get
			{
				List<Tuple<byte, string>> tupleList = new List<Tuple<byte, string>>();
				foreach (var port in m_node.Ports)
				{
					//Tuple 1 - Port Number
					//Tuple 2 - Family Text
					tupleList.Add(new Tuple<byte, string>(port.Key, port.Value.DefaultModule.DeviceInfo.FamilyText));
				}

				return tupleList;
			}
		}

		/// <summary>
		/// Leaves the text unchanged while an operation runs, but always disables the selector.
		/// </summary>
		private void UpdateOnlineEmptyItemCollectionText()
		{
			if (!OperationRunning)
			{
				m_emptyItemCollectionText = Properties.Resources.DiagnosticItemList_IsOffline;
				RaisePropertyChanged(nameof(EmptyItemCollectionText));
			}
			m_listSelector.IsListSelectorEnabled = false;
		}

		/// <summary>
		/// Re-enables the selector and sets the no-items text.
		/// </summary>
		private void UpdateOfflineEmptyItemCollectionText()
		{
			m_emptyItemCollectionText = Properties.Resources.DiagnosticItemList_NoDiagnosticItemsFound;
			RaisePropertyChanged(nameof(EmptyItemCollectionText));

			m_listSelector.IsListSelectorEnabled = true;
		}
	}
}
