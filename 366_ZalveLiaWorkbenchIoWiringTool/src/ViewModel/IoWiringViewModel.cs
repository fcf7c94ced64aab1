/*
 * Presents the I/O devices and variables of one resource as a wiring editor in the Visual Studio
 * shell, and keeps that view in step with the underlying model. The constructor subscribes to
 * variable, configuration and device-node change events, builds the filtered and sorted variable
 * and device views, and marks each channel with its wired variable. It then fills gaps in device
 * orders with dummy placeholders and selects the first real device. Edits to the model go through
 * the CommandsManager as undoable commands, and dialogs ask for confirmation before devices are
 * removed or channels freed. While the online session is started, the channels of the last
 * selected device are monitored: each subscription is mapped to its channel, and value changes are
 * copied onto that channel. Dispose disposes the device view models, stops monitoring, removes the
 * event handlers and saves the settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using EnvDTE80;
using EnvDTE;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Workbench.Aam.DebugVariableControl;
using ZalveLia.Workbench.Aam.Dictionary;
using ZalveLia.Workbench.Core;
using ZalveLia.Workbench.Internal.Command;
using ZalveLia.Workbench.Globalization;
using ZalveLia.Workbench.IoWiringTool.Commands;
using ZalveLia.Workbench.IoWiringTool.Settings;
using ZalveLia.Workbench.IoWiringTool.Util;
using ZalveLia.Workbench.Wpf;
using ZalveLia.Workbench.Wpf.Controls;
using ZalveLia.Workbench.Wpf.Core;
using ZalveLia.Workbench.Wpf.Extensions;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
	/// <summary>
	/// Wrapper around <see cref="IAcfResource"/>
	/// </summary>
	public class IoWiringViewModel : ObservableObject, IIoWiringViewModel, IDisposable
	{
		#region ClassAttributes
		private const int StartIndexOrder = 0;
		/// <summary>
		/// Upper bound on real root devices, as counted by CanAddDevice; dummy placeholders are not
		/// counted. With 255 real devices, the add command is disabled and OrderIsUsed reports
		/// every order as taken.
		/// </summary>
		private const int MaximumAllowedDevices = 255;

		private readonly DTE2 _applicationObject;
		private readonly IAcfResource _resource;
		private readonly IAcfDeviceNodeCollectionProvider _deviceNodeCollectionProvider;
		private readonly CommandsManager _commandsManager = new CommandsManager();
		/// <summary>
		/// Taken from the resource's services in InitOnlineSession and left null when the resource
		/// does not offer one; when it is null, monitoring never starts.
		/// </summary>
		private IAcfOnlineSessionManager _onlineSessionManager;
		/// <summary>
		/// Set by StartMonitoring and kept after StopMonitoring, which only deactivates the
		/// subscriptions; StartMonitoring stops any existing session before replacing it.
		/// </summary>
		private IAcfMonitoringSession _monitoringSession;
		/// <summary>
		/// Root-level device view models, both real and dummy placeholders. List positions matter:
		/// UpdateDevices and FillEmptySlots insert at the index equal to a device's order.
		/// </summary>
		private readonly ObservableCollection<IDeviceNodeViewModel> _devices = new ObservableCollection<IDeviceNodeViewModel>();
		/// <summary>
		/// Source of the AvailableVariables view. Event handlers add and remove entries by Name to
		/// avoid duplicates.
		/// </summary>
		private readonly ObservableCollection<IAcfVariable> _availableVariables = new ObservableCollection<IAcfVariable>();
		/// <summary>
		/// Maps channels of the last selected device to their monitoring subscriptions.
		/// StartMonitoring fills it and StopMonitoring clears it. Subscription updates are routed
		/// to channels through it, and it is the lookup used when opening the debug variable
		/// dialog.
		/// </summary>
		private readonly Dictionary<IChannelViewModel, IAcfMonitoringSubscription> _onlineVariablesMonitored = new Dictionary<IChannelViewModel, IAcfMonitoringSubscription>();
		/// <summary>
		/// May hold a sub device rather than a root device. It drives the variable filter, the
		/// properties window and the set of channels being monitored.
		/// </summary>
		private IDeviceNodeViewModel _lastSelectedDevice;
		/// <summary>
		/// May be null, in which case UpdatePropertiesContainer does nothing.
		/// </summary>
		private readonly IVsTrackSelectionEx _trackSelection;
		private bool _isRunning;
		private string _variableSearchText = string.Empty;
		private string _deviceSearchText = string.Empty;

		/// <summary>
		/// Each command is created on first access by its property getter and reused after that.
		/// </summary>
		private RelayCommand _addDeviceCommand;
		private RelayCommand _removeDeviceCommand;
		private RelayCommand _freeAllChannelsCommand;
		private RelayCommand _toggleVirtualizationCommand;
		private RelayCommand _showFullNamesCommand;
		private RelayCommand _showEmptySlotsCommand;
		private RelayCommand _expandAllCommand;
		private RelayCommand _collapseAllCommand;
		private RelayCommand _selectVariableCommand;
		private RelayCommand<IChannelViewModel> _setOnlineVariableCommand;
		/// <summary>
		/// Filled by InitCommandBindings with Undo, Redo, Delete, SelectAll and Save bindings for
		/// the view to use.
		/// </summary>
		private readonly CommandBindingCollection _commandBindings = new CommandBindingCollection();
		#endregion

		#region ClassesEvents
		/// <summary>
		/// Raised from the IsRunning setter on every assignment, even when the value does not
		/// change.
		/// </summary>
		public event EventHandler OnlineStatusChanged;
		#endregion ClassesEvents

		#region Constructors
		/// <summary>
		/// Order matters here. UpdateVariableLibrary must fill the list before
		/// AttachVariablesToChannels walks it. InitDevices must create the channel view models and
		/// DevicesView before channels are wired and before FillEmptySlots refreshes the view.
		/// AvailableVariables must exist before UpdateSelection sets LastSelectedDevice, because
		/// that setter refreshes the view.
		/// </summary>
		public IoWiringViewModel(DTE2 applicationObject, IVsTrackSelectionEx trackSelection, IAcfResource resource)
		{
			_applicationObject = applicationObject;
			_trackSelection = trackSelection;
			_resource = resource;

			var variableCollectionProvider = _resource as IAcfVariableCollectionProvider;
			if (variableCollectionProvider != null)
			{
				// OnVariablesPropertyChanged acts only when the sender is a variable, so this path
				// carries item-level changes from the collection.
				variableCollectionProvider.Variables.PropertyChanged += OnVariablesPropertyChanged;
				variableCollectionProvider.Variables.CollectionChanged += OnVariablesCollectionChanged;
			}
			// Only a configuration parent is watched; a change to its Info property wipes all
			// device view models and device nodes.
			if (_resource.Parent is IAcfConfiguration)
			{
				_resource.Parent.PropertyChanged += OnConfigurationPropertyChanged;
			}

			// Null when the resource has no device nodes. AddDevice and OnRemoveDevice throw
			// InvalidCastException in that case.
			_deviceNodeCollectionProvider = _resource as IAcfDeviceNodeCollectionProvider;

			// Settings are loaded into IoWiringToolSettingsSingleton before any command or prompt
			// reads them. Dispose saves them again.
			IoWiringToolSettingsPage.LoadSettings(_applicationObject);

			// Called before any device is selected, so StartMonitoring returns early here even
			// when the session is already started. Monitoring begins later, when UpdateSelection
			// sets LastSelectedDevice.
			InitOnlineSession();

			AvailableVariables = CollectionViewSource.GetDefaultView(_availableVariables);
			AvailableVariables.Filter = FilterAvailableVariables;
			AvailableVariables.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

			UpdateVariableLibrary();
			InitDevices();
			AttachVariablesToChannels();
			FillEmptySlots();
			InitCommandBindings();

			// Select the first real device
			IDeviceNodeViewModel firstDevice = _devices.FirstOrDefault(device => !device.IsDummy);
			// Dummies are skipped, so a resource without real devices starts with no selection and
			// LastSelectedDevice stays null.
			if (firstDevice != null)
			{
				firstDevice.IsSelected = true;
				// UpdateSelection sets LastSelectedDevice, which refreshes the variable filter and
				// may start monitoring, and then publishes the device to the properties window.
				UpdateSelection(firstDevice);
				_commandsManager.Reset();
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Only device view models that implement IDisposable are disposed; dummies are
				// included when they implement it.
				foreach (IDisposable device in _devices.OfType<IDisposable>())
				{
					device.Dispose();
				}
				StopMonitoring();
				UnsubscribeToEvents();
			}

			IoWiringToolSettingsPage.SaveSettings(_applicationObject);
			_onlineSessionManager = null;
			_monitoringSession = null;
			_lastSelectedDevice = null;
		}
		#endregion Constructors

		#region PublicAttributes
		/// <summary>
		/// Gets/Sets the offset valued to add to the X and Y values of every virtual device
		/// </summary>
		public int SlotsOrderOffset { get; set; }

		public CommandsManager CommandsManager
		{
			get { return _commandsManager; }
		}

		public IAcfResource Resource
		{
			get { return _resource; }
		}

		public bool IsDirty
		{
			// Dummies are skipped before Node is read. A single real root device whose node
			// carries the Modified flag makes the whole view dirty.
			get { return _devices.Any(d => !d.IsDummy && d.Node.Status.HasFlag(AcfElementStatus.Modified)); }
		}

		public ICollectionView DevicesView { get; private set; }

		public bool IsRunning
		{
			get { return _isRunning; }
			// The event fires and the property notification is sent on every set; handlers are not
			// shielded from repeated equal values.
			private set
			{
				_isRunning = value;
				InvokeOnlineStatusChanged(EventArgs.Empty);
				NotifyPropertyChanged(() => IsRunning);
			}
		}

		private bool CanAddDevice
		{
			// Adding is blocked while online and once 255 real root devices exist. For example,
			// 254 real devices plus 3 dummies still allows one more.
			get { return !IsRunning && _devices.Count(d => !d.IsDummy) < MaximumAllowedDevices; }
		}

		/// <summary>
		/// Gets/Sets the variable search text
		/// </summary>
		public string VariableSearchText
		{
			get { return _variableSearchText; }
			// Refresh re-runs FilterAvailableVariables, which matches this text case-insensitively
			// anywhere in the variable's full name.
			set
			{
				_variableSearchText = value;
				AvailableVariables.Refresh();
				NotifyPropertyChanged(() => VariableSearchText);
			}
		}

		/// <summary>
		/// Gets/Sets the device search text
		/// </summary>
		public string DeviceSearchText
		{
			get { return _deviceSearchText; }
			// Refresh re-runs the DevicesView filter, which passes this text to each device's
			// ISearchable.HasText.
			set
			{
				_deviceSearchText = value;
				DevicesView.Refresh();
				NotifyPropertyChanged(() => DeviceSearchText);
			}
		}

		/// <summary>
		/// Gets the list of currently selected devices
		/// </summary>
		public IEnumerable<IDeviceNodeViewModel> SelectedDevices
		{
			// Covers root devices only, never sub devices, and is re-evaluated on each
			// enumeration. Callers that change selection or the list while iterating take a ToList
			// snapshot first.
			get { return _devices.Where(d => d.IsSelected && !d.IsDummy); }
		}

		/// <summary>
		/// Gets the <see cref="ICollectionView"/> of available variables
		/// </summary>
		public ICollectionView AvailableVariables { get; private set; }

		/// <summary>
		/// Gets/Sets the last selected <see cref="IDeviceNodeViewModel"/>
		/// </summary>
		public IDeviceNodeViewModel LastSelectedDevice
		{
			get { return _lastSelectedDevice; }
			// Refresh is needed because the variable filter depends on this device's selected
			// channel. StartMonitoring then stops any previous session, and it starts a new one
			// only when online and the value is not null.
			set
			{
				_lastSelectedDevice = value;
				AvailableVariables.Refresh();
				NotifyPropertyChanged(() => LastSelectedDevice);
				StartMonitoring();
			}
		}

		/// <summary>
		/// Gets the <see cref="IAcfDeviceNodeCollectionProvider"/>
		/// </summary>
		public IAcfDeviceNodeCollectionProvider DeviceNodeCollectionProvider
		{
			get { return _deviceNodeCollectionProvider; }
		}

		/// <summary>
		/// Gets the <see cref="CommandBindingCollection"/>
		/// </summary>
		public CommandBindingCollection CommandBindings
		{
			get { return _commandBindings; }
		}

		/// <summary>
		/// Gets the <see cref="ICommand"/> to add a device
		/// </summary>
		public ICommand AddDeviceCommand
		{
			get
			{
				// Enabled only while CanAddDevice holds; the actual add happens through the
				// DeviceSelector dialog.
				return _addDeviceCommand ?? (_addDeviceCommand = new RelayCommand(c => OnAddDevice(), c => CanAddDevice));
			}
		}

		/// <summary>
		/// Gets the <see cref="ICommand"/> to remove a device
		/// </summary>
		public ICommand RemoveDeviceCommand
		{
			get
			{
				// Disabled while online or when no real root device is selected.
				return _removeDeviceCommand ??
						(_removeDeviceCommand = new RelayCommand(c => OnRemoveDevice(),
							obj => !IsRunning && SelectedDevices.Any()));
			}
		}

		/// <summary>
		/// Gets the <see cref="ICommand"/> to free all channels
		/// </summary>
		public ICommand FreeAllChannelsCommand
		{
			get
			{
				// CanFreeAllChannels also requires at least one selected device with a wired
				// channel.
				return _freeAllChannelsCommand ?? (_freeAllChannelsCommand = new RelayCommand(c => OnFreeAllChannels(), c => CanFreeAllChannels()));
			}
		}

		/// <summary>
		/// Gets the <see cref="ICommand"/> to toggle virtual state on devices
		/// </summary>
		public ICommand ToggleVirtualizationCommand
		{
			get
			{
				// Disabled while online or when no real root device is selected.
				return _toggleVirtualizationCommand ??
						(_toggleVirtualizationCommand = new RelayCommand(c => OnToggleVirtualization(),
							obj => !IsRunning && SelectedDevices.Any()));
			}
		}

		/// <summary>
		/// Gets the <see cref="ICommand"/> to show the full device name
		/// </summary>
		public ICommand ShowFullNamesCommand
		{
			get
			{
				// Always executable; it flips the shared setting rather than any state held in
				// this view model.
				return _showFullNamesCommand ??
						(_showFullNamesCommand =
							new RelayCommand(c => IoWiringToolSettingsSingleton.Instance.ShowFullDeviceName = !IoWiringToolSettingsSingleton.Instance.ShowFullDeviceName));
			}
		}

		/// <summary>
		/// Gets the <see cref="ICommand"/> to show or hide the empty slots
		/// </summary>
		public ICommand ShowEmptySlotsCommand
		{
			get
			{
				// Always executable; it flips the shared setting that controls whether empty slots
				// are shown.
				return _showEmptySlotsCommand ??
						(_showEmptySlotsCommand =
							new RelayCommand(c => IoWiringToolSettingsSingleton.Instance.ShowEmptySlots = !IoWiringToolSettingsSingleton.Instance.ShowEmptySlots));
			}
		}

		/// <summary>
		/// Gets the <see cref="ICommand"/> to expand all device nodes
		/// </summary>
		public ICommand ExpandAllCommand
		{
			get
			{
				// Only root devices, dummies included, are checked for collapsed state. The
				// command is disabled whenever the AlwaysExpandDevices setting is on.
				return _expandAllCommand ??
						(_expandAllCommand = new RelayCommand(c => OnExpandAll(),
							c => !IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices && _devices.Any(d => !d.IsExpanded)));
			}
		}

		/// <summary>
		/// Gets the <see cref="ICommand"/> to collapse any expanded device node
		/// </summary>
		public ICommand CollapseAllCommand
		{
			get
			{
				// Enabled when at least one root device is expanded, unless AlwaysExpandDevices is
				// on.
				return _collapseAllCommand ??
						(_collapseAllCommand =
							new RelayCommand(c => OnCollapseAll(),
								c => !IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices && _devices.Where(d => d.IsExpanded).Any()));
			}
		}

		/// <summary>
		/// Gets the <see cref="ICommand"/> to select the variable to wire to a channel
		/// </summary>
		public ICommand SelectVariableCommand
		{
			get
			{
				// Requires a selected channel on the last selected device. OnSelectVariable
				// additionally returns without effect when that device is not a board.
				return _selectVariableCommand ?? (_selectVariableCommand = new RelayCommand(OnSelectVariable,
					obj => !IsRunning && LastSelectedDevice != null && LastSelectedDevice.LastSelectedChannel != null));
			}
		}

		/// <summary>
		/// Gets the <see cref="ICommand"/> to set the online variable
		/// </summary>
		public ICommand SetOnlineVariableCommand
		{
			get
			{
				// Executable only online; the handler further requires the channel to be in the
				// monitored map.
				return _setOnlineVariableCommand ??
						(_setOnlineVariableCommand = new RelayCommand<IChannelViewModel>(OnSetOnlineVariable, c => IsRunning));
			}
		}
		#endregion PublicAttributes

		#region ClassesMethods
		/// <summary>
		/// Triggers the <see cref="OnlineStatusChanged"/> event
		/// </summary>
		/// <param name="e">Event options</param>
		public void InvokeOnlineStatusChanged(EventArgs e)
		{
			// The null check avoids calling an event that has no subscribers.
			if (OnlineStatusChanged != null)
				OnlineStatusChanged(this, e);
		}
		#endregion ClassesMethods

		#region ClassesDelegates
		/// <summary>
		/// IsRunning is set before monitoring is started, because StartMonitoring returns early
		/// when IsRunning is false. Senders that are not online sessions are ignored.
		/// </summary>
		private void OnOnlineSessionManagerStatusChange(object sender, EventArgs e)
		{
			var session = sender as IAcfOnlineSession;
			if (session == null)
				return;

			IsRunning = session.Status == AcfOnlineStatus.Started;

			if (IsRunning)
				StartMonitoring();
			else
				StopMonitoring();
		}

		/// <summary>
		/// Adds and Removes update _devices incrementally. Any other action, such as a Reset,
		/// reaches only the final refresh; the configuration handler clears _devices itself before
		/// it clears the node collection.
		/// </summary>
		private void OnDeviceNodesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					// Each new node either replaces the dummy at its order or is appended, and is
					// then selected; see UpdateDevices.
					foreach (IAcfIoDeviceNode newNode in e.NewItems.OfType<IAcfIoDeviceNode>())
					{
						// Fill empty slots by searching for dummies or adding them
						// Then, add the new node into device slot
						UpdateDevices(newNode);
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					foreach (IAcfIoDeviceNode oldNode in e.OldItems.OfType<IAcfIoDeviceNode>())
					{
						IAcfIoDeviceNode node = oldNode;
						// SingleOrDefault assumes at most one view model per node; nodes without a
						// view model are skipped.
						IDeviceNodeViewModel viewModel = _devices.SingleOrDefault(d => d.Node == node);
						if (viewModel == null)
							continue;
						var subDevices = viewModel.SubDevicesView.SourceCollection as IEnumerable<IDeviceNodeViewModel>;
						// The selection is dropped when it is the removed device or one of its sub
						// devices, so that no view model outlives its node as LastSelectedDevice.
						if (_lastSelectedDevice == viewModel || (subDevices != null && subDevices.Any(deviceNode => deviceNode.Equals(_lastSelectedDevice))))
							LastSelectedDevice = null;
						// When the selection was cleared this receives null, which matches no
						// branch, so the properties window is given empty lists.
						UpdatePropertiesContainer(LastSelectedDevice);
						_devices.Remove(viewModel);
						var disposable = viewModel as IDisposable;
						if (disposable != null)
							disposable.Dispose();
					} 
					// Run once after all removals, so that the gaps left by removed devices become
					// dummies and trailing dummies are trimmed.
					FillEmptySlots();
					break;
			}

			// Refresh to make sure that devices are sorted by their order
			DevicesView.Refresh();
		}

		/// <summary>
		/// Only Channel, Name, Kind and DataType changes re-wire a variable. A Parent change to
		/// null is treated as deletion: the variable leaves the list and its channels are unwired.
		/// Library variables are ignored on the first path.
		/// </summary>
		private void OnVariablesPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (sender is IAcfVariable)
			{
				var variable = sender as IAcfVariable;
				if (e.PropertyName.Equals("Channel") || e.PropertyName.Equals("Name") || e.PropertyName.Equals("Kind") || e.PropertyName.Equals("DataType"))
				{
					if (variable.Kind == AcfVariableKind.VariableLib)
						return;

					AttachVariableToChannel(variable);

					// A renamed variable whose new name is not yet listed is added here; lookup is
					// by Name, not by reference.
					if (!_availableVariables.Any(d => d.Name.Equals(variable.Name)))
						_availableVariables.Add(sender as IAcfVariable);
					// Refresh to show new variables that can be wired
					// or hide variables that were removed/renamed
					AvailableVariables.Refresh();
				}
				else if (e.PropertyName.Equals("Parent"))
				{
					// If variable has been removed
					if (variable.Parent == null && _availableVariables.Contains(variable))
					{
						// Removal is by reference, matching the Contains check above, while the
						// add paths dedupe by Name.
						_availableVariables.Remove(variable);
						// Refresh to hide variables that were removed/renamed
						AvailableVariables.Refresh();
						// A variable without a Channel was never wired, so no channel view model
						// needs clearing.
						if (variable.Channel != null)
						{
							IEnumerable<IChannelViewModel> channelViewModel = GetChannelViewModel(variable);
							foreach (IChannelViewModel d in channelViewModel)
							{
								d.WiredVariable = null;
							}
						}
					}
				}
			}
		}

		private void OnVariablesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					// Duplicates by Name are skipped, so the list holds at most one variable per
					// name from this path.
					foreach (IAcfVariable v in e.NewItems.OfType<IAcfVariable>())
					{
						IAcfVariable variable = v;	// Access to modified closure
						if (!_availableVariables.Any(d => d.Name.Equals(variable.Name)))
							_availableVariables.Add(variable);
					}
					break;
				case NotifyCollectionChangedAction.Remove:
					foreach (IAcfVariable oldVariable in e.OldItems.OfType<IAcfVariable>())
					{
						IAcfVariable variable = oldVariable; // Access to modified closure
						// Removal matches by Name, not by reference, so the listed entry that
						// shares the removed variable's name is dropped.
						IAcfVariable remove = _availableVariables.FirstOrDefault(d => d.Name.Equals(variable.Name));
						if (remove != null)
							_availableVariables.Remove(remove);
					}
					break;
			}

			// Refresh so the filter reflects the new contents even when no entry actually changed.
			AvailableVariables.Refresh();
		}

		private void OnConfigurationPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var config = sender as IAcfConfiguration;
			// Only an Info change on a configuration triggers the reset; any other property is
			// ignored.
			if (config == null || !e.PropertyName.Equals("Info")) 
				return;
			// The view models are cleared before the nodes, so the node collection's change event
			// finds nothing left to remove.
			_devices.Clear();
			_deviceNodeCollectionProvider.DevicesNodes.Clear();
		}

		/// <summary>
		/// Attached only while OnUndo runs. When the command about to be undone reports that its
		/// reverse is not valid, another Undo is requested from inside the handler.
		/// </summary>
		private void OnCommandsManagerExecutingUndoCommand(IWbCommand obj)
		{
			var relationshipCmd = obj as IValidatableCommand;
			if (relationshipCmd != null && !relationshipCmd.IsReverseValid())
				_commandsManager.Undo();
		}

		/// <summary>
		/// The redo counterpart: attached only during OnRedo, and it requests another Redo when
		/// IsExecuteValid is false.
		/// </summary>
		private void OnCommandsManagerExecutingRedoCommand(IWbCommand obj)
		{
			var relationshipCmd = obj as IValidatableCommand;
			if (relationshipCmd != null && !relationshipCmd.IsExecuteValid())
				_commandsManager.Redo();
		}

		private void OnSubscriptionPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var subscription = sender as IAcfMonitoringSubscription;

			if (subscription == null)
				return;

			// A reverse lookup by value over the map. When no entry matches, SingleOrDefault
			// returns the default pair, whose Key is null, so the next check catches it.
			IChannelViewModel channelViewModel = _onlineVariablesMonitored.SingleOrDefault(kvp => kvp.Value == subscription).Key;

			if (channelViewModel == null)
				return;

			if (e.PropertyName.Equals("Locked"))
			{
				// Values are written only when they differ, which avoids needless property
				// notifications on the channel view model.
				if (channelViewModel.IsLocked != subscription.Locked)
					channelViewModel.IsLocked = subscription.Locked;
			}

			if (e.PropertyName.Equals("LogicalValue"))
			{
				// The comparison is by reference, so any new value object from the subscription is
				// copied even when it is equal in value.
				if (!ReferenceEquals(channelViewModel.LogicalValue, subscription.LogicalValue))
					channelViewModel.LogicalValue = subscription.LogicalValue;
			}

			if (e.PropertyName.Equals("PhysicalValue"))
			{
				if (!ReferenceEquals(channelViewModel.PhysicalValue, subscription.PhysicalValue))
					channelViewModel.PhysicalValue = subscription.PhysicalValue;
			}
		}

		private void OnToggleVirtualization()
		{
			// The snapshot is taken before toggling. Every device in it is then reselected, so the
			// selection survives whatever the toggle does to IsSelected.
			List<IDeviceNodeViewModel> deviceViewModels = SelectedDevices.ToList();
			foreach (IDeviceNodeViewModel nodeViewModel in deviceViewModels)
			{
				nodeViewModel.IsVirtual = !nodeViewModel.IsVirtual;
			}
			foreach (IDeviceNodeViewModel nodeViewModel in deviceViewModels)
			{
				nodeViewModel.IsSelected = true;
			}
		}

		/// <summary>
		/// Expands root devices, dummies included, and one level of sub devices; deeper levels are
		/// not touched.
		/// </summary>
		private void OnExpandAll()
		{
			foreach (IDeviceNodeViewModel deviceNodeViewModel in _devices)
			{
				deviceNodeViewModel.IsExpanded = true;
				// Devices without a sub-device view are expanded themselves but have no children
				// to visit.
				if (deviceNodeViewModel.SubDevicesView == null)
					continue;

				foreach (IDeviceNodeViewModel deviceNodeChildViewModel in deviceNodeViewModel.SubDevicesView.SourceCollection.OfType<IDeviceNodeViewModel>())
				{
					deviceNodeChildViewModel.IsExpanded = true;
				}
			}
		}

		/// <summary>
		/// Mirror of OnExpandAll: collapses root devices and their direct sub devices.
		/// </summary>
		private void OnCollapseAll()
		{
			foreach (IDeviceNodeViewModel deviceNodeViewModel in _devices)
			{
				deviceNodeViewModel.IsExpanded = false;
				if (deviceNodeViewModel.SubDevicesView == null)
					continue;

				foreach (IDeviceNodeViewModel deviceNodeChildViewModel in deviceNodeViewModel.SubDevicesView.SourceCollection.OfType<IDeviceNodeViewModel>())
				{
					deviceNodeChildViewModel.IsExpanded = false;
				}
			}
		}

		private void OnAddDevice()
		{
			// The dialog is seeded with the lowest free order and receives this view model.
			var devSelector = new View.DeviceSelector(GetFirstAvailableOrder(), this);
			devSelector.ShowDialog();
		}

		private void OnRemoveDevice()
		{
			// Without a device node provider, removal cannot proceed and an exception is thrown
			// before any block is opened.
			if (_deviceNodeCollectionProvider == null)
				throw new InvalidCastException();

			try
			{
				// All removals sit inside one BeginBlock/CloseBlock pair. The finally clause
				// closes the block even when a removal or prompt throws.
				_commandsManager.BeginBlock();

				// A snapshot is taken because removals change _devices. A false result means the
				// user pressed Cancel, which stops the remaining removals.
				foreach (IDeviceNodeViewModel selectedNode in SelectedDevices.ToList())
				{
					if (!InternalRemoveDevice(selectedNode))
						break;
				}

				// Runs even after a Cancel, so that slots freed by the removals made before it
				// become dummies.
				FillEmptySlots();
			}
			finally
			{
				_commandsManager.CloseBlock();
			}
		}

		private bool CanFreeAllChannels()
		{
			// Returns false when offline-editing is not possible or nothing is selected, before
			// checking for wired variables.
			if (IsRunning || SelectedDevices.Count() == 0)
				return false;

			return SelectedDevices.Where(d => d.HasWiredVariables()).Any();
		}

		private void OnFreeAllChannels()
		{
			try
			{
				CommandsManager.BeginBlock();
				// The snapshot fixes which devices are processed, even if freeing channels changes
				// their selection. The second loop reselects every device in it.
				List<IDeviceNodeViewModel> selectedDevices = SelectedDevices.ToList();
				foreach (IDeviceNodeViewModel node in selectedDevices)
				{
					IDeviceNodeViewModel nodeViewModel = node;
					var proceed = true;

					// A board's own channels are freed directly. For any other device the work
					// goes to its sub devices.
					if (node.IsBoard)
					{
						proceed = FreeDeviceChannels(nodeViewModel);
					}
					else
					{
						// If any sub device is selected, only the selected ones are freed. For
						// example, in a rack with sub devices A and B where only B is selected, B
						// alone is freed. With none selected, every sub device that has wired
						// variables is freed.
						bool hasChildSelected = nodeViewModel.SubDevicesView.OfType<IDeviceNodeViewModel>().Any(d => d.IsSelected);

						bool ShouldFree(IDeviceNodeViewModel d)
						{
							return (!hasChildSelected || d.IsSelected) && d.HasWiredVariables();
						}

						foreach (IDeviceNodeViewModel subDevice in nodeViewModel.SubDevicesView.SourceCollection.OfType<IDeviceNodeViewModel>().Where(ShouldFree))
						{
							proceed = FreeDeviceChannels(subDevice);
							if (!proceed)
								break;
						}
					}

					// A Cancel in any prompt stops processing the remaining selected devices.
					if (!proceed)
						break;
				}

				foreach (IDeviceNodeViewModel nodeViewModel in selectedDevices)
				{
					nodeViewModel.IsSelected = true;
				}
			}
			finally
			{
				CommandsManager.CloseBlock();
			}
		}

		/// <summary>
		/// Returns true to continue with the next device and false to stop. No skips this device
		/// but returns true. Cancel returns false. Any other result frees the channels, and ticking
		/// the checkbox turns off later prompts.
		/// </summary>
		private static bool FreeDeviceChannels(IDeviceNodeViewModel device)
		{
			if (IoWiringToolSettingsSingleton.Instance.PromptFreeChannels)
			{
				var result = new MessageBoxCheck(string.Format(IoWiring.FreeAllChannelsQuestion, device.Name),
					string.Format(IoWiring.FreeAllChannelsCaption, device.Name),
					IoWiring.UnwireChannelsCheckBox,
					false,
					MessageBoxButton.YesNoCancel,
					MessageBoxImage.Question);
				result.ShowDialog();
				if (result.Result == MessageBoxResult.No)
					return true;
				if (result.Result == MessageBoxResult.Cancel)
					return false;
				IoWiringToolSettingsSingleton.Instance.PromptFreeChannels = !result.IsChecked;
			}

			device.FreeAllChannels();
			return true;
		}

		private void OnSelectVariable(object obj)
		{
			// Wiring through the selector is supported only on board devices that have an I/O
			// device info and a selected channel.
			if (_lastSelectedDevice == null || !_lastSelectedDevice.IsBoard)
				return;

			var deviceInfo = _lastSelectedDevice.Info as IAcfIoDeviceInfo;
			if (deviceInfo == null)
				return;

			IChannelViewModel channelToWireOn = _lastSelectedDevice.LastSelectedChannel;
			if (channelToWireOn == null)
				return;

			// The shell services are reached by treating the DTE object as an OLE service
			// provider. Without the selector service, nothing happens.
			var serviceProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)_applicationObject);
			var selectManager = serviceProvider.GetService(typeof(IWbVariableSelectorManager)) as IWbVariableSelectorManager;
			if (selectManager == null)
				return;

			// The selector opens read-only when the online state does not allow editing the
			// resource.
			selectManager.IsReadOnly = !OnlineBehavior.IsElementEditable(_resource);

			// The dialog starts from the variable already wired to the channel, or otherwise from
			// the channel's own direct variable.
			IAcfVariable directVariable = channelToWireOn.WiredVariable ?? channelToWireOn.DirectVariable;
			var variableExpression = directVariable.GetVariableExpression() as IAcfElementAccess;
			if (variableExpression == null)
				return;

			var selectedVariableAccess = selectManager.ShowSelectionDialog(_resource, variableExpression, false,
				WbVisibleGridType.Global | WbVisibleGridType.Local | WbVisibleGridType.DirectlyRepresented) as IAcfVariableAccess;

			if (selectedVariableAccess == null || selectedVariableAccess.Variable == null)
				return;

			IAcfVariable variableToWire;
			// An array element selection is widened to the whole array here, and the target
			// channel is moved back accordingly.
			if (!GetVariableToWireAndChannelToWireOn(selectedVariableAccess, out variableToWire, ref channelToWireOn))
				return;

			IEnumerable<WireVariableValidationResult> validations = WireVariableValidator.Validate(variableToWire, channelToWireOn);
			var askToChangeDataType = false;
			Action<WireVariableValidationResult> showErrorMessageBox = validationResult => MessageBox.Show(
				validationResult.Message,
				IoWiring.IoWiringCaption + " - " + IoWiring.ProblemWiringVariableMsgBoxTitle,
				MessageBoxButton.OK,
				MessageBoxImage.Hand);
			// InvalidVariableKind, NotEnoughChannels and NotEnoughFreeChannels abort with an
			// error. A data type mismatch aborts for arrays, and for other variables asks to
			// change the type. VariableAlreadyWired is accepted, because the variable is unwired
			// below before it is wired again.
			foreach (WireVariableValidationResult validationResult in validations)
			{
				switch (validationResult.Reason)
				{
					case WireVariableValidationResultReason.InvalidVariableKind:
					case WireVariableValidationResultReason.NotEnoughChannels:
					case WireVariableValidationResultReason.NotEnoughFreeChannels:
						showErrorMessageBox(validationResult);
						return;
					case WireVariableValidationResultReason.IncompatibleDataType:
						if (variableToWire.IsAnArray())
						{
							showErrorMessageBox(validationResult);
							return;
						}
						askToChangeDataType = true;
						break;
					// We don't care about this
					case WireVariableValidationResultReason.VariableAlreadyWired:
						break;
					// This means that an unknown Validation Reason has been added
					default:
						// Any reason not handled above throws, so a new validation reason cannot
						// be silently ignored.
						throw new ArgumentOutOfRangeException();
				}
			}
			if (askToChangeDataType)
			{
				MessageBoxResult result = MessageBox.Show(
					IoWiring.ChangeVarType,
					IoWiring.ChangeVar,
					MessageBoxButton.YesNo,
					MessageBoxImage.Question);
				if (result != MessageBoxResult.Yes)
					return;
			}
			// Detaching the variable from its current channel first is what makes re-wiring an
			// already wired variable valid.
			variableToWire.Channel = null;

			if (askToChangeDataType)
			{
				// The variable takes the device's data type only after the user agreed to the
				// change.
				variableToWire.DataType = deviceInfo.DataType;
			}
			channelToWireOn.WireVariable(variableToWire);
		}

		/// <summary>
		/// Returns false when wiring must not proceed. For an array element, the whole array is
		/// wired, starting at the channel that lines the selected element up with the chosen
		/// channel.
		/// </summary>
		private static bool GetVariableToWireAndChannelToWireOn(IAcfVariableAccess selectedVariableAccess, out IAcfVariable variableToWire, ref IChannelViewModel channelToWireOn)
		{
			variableToWire = null;
			IAcfVariable arrayVariable;
			int arrayElementIndex;
			bool isArrayElementAccess = selectedVariableAccess.GetInfoForArrayItemAccess(out arrayVariable, out arrayElementIndex);
			if (isArrayElementAccess)
			{
				// Since the variable the user selected is an array element, then get the index of the channel
				// to wire that variable.
				// If the index is less than 1, then we do not have enough channels to wire all the array
				// elements: show an error.
				int orderOfChannelToWireOn = channelToWireOn.Order - arrayElementIndex;
				if (orderOfChannelToWireOn < 1)
				{
					MessageBox.Show(
						IoWiring.NotEnoughChannelsToWirePrecedingArrayElements,
						IoWiring.IoWiringCaption + " - " + IoWiring.ProblemWiringVariableMsgBoxTitle,
						MessageBoxButton.OK,
						MessageBoxImage.Hand);
					return false;
				}
				// We want to wire the whole array
				variableToWire = arrayVariable;
				// Set the user selected channel to the correct one: the channel with order calculated above
				channelToWireOn = channelToWireOn.ParentDevice.ChannelsView.OfType<IChannelViewModel>().First(c => c.Order == orderOfChannelToWireOn);
			}
			else
			{
				// Not an element access but an array was reported, so the method returns false
				// without a message.
				if (arrayVariable != null)
					return false;
				variableToWire = selectedVariableAccess.Variable;
			}
			return true;
		}

		private void OnSetOnlineVariable(object obj)
		{
			// Only the concrete ChannelViewModel type is accepted; other channel implementations
			// are ignored.
			var channelViewModel = obj as ChannelViewModel;

			if (channelViewModel == null)
				return;

			// Only channels of the currently monitored device have a subscription to show.
			if (!_onlineVariablesMonitored.ContainsKey(channelViewModel))
				return;

			IWbDebugVariableControl wbDbgVarCtrl = GetWbDebugVariableControl();
			if (wbDbgVarCtrl == null)
				return;

			// The debug variable dialog works on the channel's live subscription, not on the
			// channel view model.
			wbDbgVarCtrl.ShowDialog(_onlineVariablesMonitored[channelViewModel]);
		}

		/// <summary>
		/// The validity handler is attached only for this one Undo, and the finally clause detaches
		/// it so that later Do, Undo or Redo calls are unaffected.
		/// </summary>
		private void OnUndo()
		{
			try
			{
				_commandsManager.ExecutingCommand += OnCommandsManagerExecutingUndoCommand;
				_commandsManager.Undo();
			}
			finally
			{
				_commandsManager.ExecutingCommand -= OnCommandsManagerExecutingUndoCommand;
			}
		}

		/// <summary>
		/// Same pattern as OnUndo, using the redo validity check.
		/// </summary>
		private void OnRedo()
		{
			try
			{
				_commandsManager.ExecutingCommand += OnCommandsManagerExecutingRedoCommand;
				_commandsManager.Redo();
			}
			finally
			{
				_commandsManager.ExecutingCommand -= OnCommandsManagerExecutingRedoCommand;
			}
		}
		#endregion ClassesDelegates

		#region Services
		/// <summary>
		/// Finds a free index where a new device can be inserted in.
		/// </summary>
		/// <returns>First available index or default value</returns>
		public int GetFirstAvailableOrder()
		{
			// No device on project yet, root is available
			if (_devices.Count == 0)
				return 0;

			// Walks the real devices in order and returns the first order that no real device
			// occupies. Example: real devices at 0, 1 and 3 (with a dummy at 2) return 2.
			var firstAvailableOrder = 0;
			foreach (IDeviceNodeViewModel device in _devices.OrderBy(d => d.Order).Where(d => !d.IsDummy))
			{
				if (firstAvailableOrder < device.Order)
				{
					return firstAvailableOrder;
				}
				firstAvailableOrder++;
			}

			// There's no dummy and no available indexes
			return _devices.OrderBy(d => d.Order).Last().Order + 1;
		}

		public bool OrderIsUsed(int order)
		{
			// Also true for any order when no device can be added, whether online or at the 255
			// cap, so callers see every order as taken.
			return !CanAddDevice || _devices.Any(d => d.Order == order && !d.IsDummy);
		}

		public void AddDevice(IAcfIoDeviceInfo deviceInfo, int order, string alias, string comment)
		{
			// Throws when the resource has no device node provider.
			if (_deviceNodeCollectionProvider == null)
				throw new InvalidCastException();

			var addDeviceCommand = new AddDeviceCommand(_deviceNodeCollectionProvider, deviceInfo, order, alias, comment);
			// Running through Do places the add in the undo history.
			_commandsManager.Do(addDeviceCommand);
		}

		public IWbDebugVariableControl GetWbDebugVariableControl()
		{
			// Returns null when the shell does not provide the debug variable control service.
			var serviceProvider = new ServiceProvider((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)_applicationObject);
			return serviceProvider.GetService(typeof(SWbDebugVariableControl)) as IWbDebugVariableControl;
		}

		public IAcfMonitoringSubscription GetSubscription(IChannelViewModel channelViewModel)
		{
			// Null-safe: returns null for a null channel or one that is not being monitored.
			if (channelViewModel == null)
				return null;

			return _onlineVariablesMonitored.ContainsKey(channelViewModel) ? _onlineVariablesMonitored[channelViewModel] : null;
		}
		
		/// <summary>
		/// Stops a monitoring session if any
		/// </summary>
		public void StopMonitoring()
		{
			// Does nothing unless both the manager and a session exist. The map is cleared first,
			// so subscription events arriving during shutdown find no channel.
			if (_onlineSessionManager == null || _monitoringSession == null)
				return;

			_onlineVariablesMonitored.Clear();
			_onlineSessionManager.StopMonitoring(_monitoringSession);

			foreach (IAcfMonitoringSubscription subscription in _monitoringSession.Subscriptions)
			{
				// Each subscription is deactivated and its handler removed, so the session can be
				// replaced without duplicate handlers.
				subscription.IsActive = false;
				subscription.PropertyChanged -= OnSubscriptionPropertyChanged;
			}
		}

		/// <summary>
		/// Updates the selected node in the TrackSelection window
		/// </summary>
		/// <param name="selection">Selected node</param>
		public void UpdateSelection(object selection)
		{
			// LastSelectedDevice is updated first, because UpdatePropertiesContainer reads
			// _lastSelectedDevice when a channel is selected.
			UpdateLastSelected(selection);
			UpdatePropertiesContainer(selection);
		}

		/// <summary>
		/// Gets a device by its order, or a sub device by its order inside the device with the given parent order
		/// </summary>
		/// <param name="order">Order of the device</param>
		/// <param name="parentOrder">Order of the parent device, -1 for a root device</param>
		/// <returns>The device found or null</returns>
		public IDeviceNodeViewModel GetDevice(int order, int parentOrder = -1)
		{
			// -1 means a root device. Dummies take part in the search, because they carry orders
			// too.
			if (parentOrder == -1)
				return _devices.SingleOrDefault(d => d.Order == order);

			// Example: GetDevice(2, 0) looks for the sub device with order 2 under the root device
			// at order 0.
			foreach (IDeviceNodeViewModel parentDevice in _devices.Where(d => d.Order == parentOrder))
			{
				IDeviceNodeViewModel subDevice = parentDevice.SubDevicesView.OfType<IDeviceNodeViewModel>().SingleOrDefault(c => c.Order == order);
				if (subDevice != null)
					return subDevice;
			}
			return null;
		}

		/// <summary>
		/// Moves a device to the given order
		/// </summary>
		/// <param name="device">Device to move</param>
		/// <param name="order">New order of the device</param>
		public void SetDeviceOrder(IDeviceNodeViewModel device, int order)
		{
			// Moving to the current order is a no-op.
			if (device.Order == order)
				return;

			IDeviceNodeViewModel deviceAtOrder = _devices.Where(d => d.Order == order).SingleOrDefault();
			// Whatever view model sits at the target order, dummy or not, is removed from the list
			// before the node takes that order.
			if (deviceAtOrder != null)
				_devices.Remove(deviceAtOrder);

			device.Node.Order = order;
			// FillEmptySlots then fills the slot that was left behind with a dummy and trims
			// trailing dummies.
			FillEmptySlots();
		}

		/// <summary>
		/// Finds a device, channel or parameter by its unique name
		/// </summary>
		/// <param name="name">Unique name to search for</param>
		/// <returns>The <see cref="ISelectable"/> found or null</returns>
		public ISelectable GetSelectable(string name)
		{
			// A depth-first search over real root devices; the first element whose unique name
			// matches ordinally is returned.
			foreach (IDeviceNodeViewModel device in _devices.Where(d => !d.IsDummy))
			{
				ISelectable selectable = GetSelectable(name, device);
				if (selectable != null)
					return selectable;
			}
			return null;
		}

		/// <summary>
		/// Selects an element and its parents, and unselects their siblings
		/// </summary>
		/// <param name="selectable">Element to select</param>
		public void ForceSelection(ISelectable selectable)
		{
			if (selectable == null)
				return;

			// Siblings are cleared before the parent chain is handled. The recursion then selects
			// each ancestor, root first, before this element sets its own IsSelected.
			ClearSiblingSelection(selectable);

			var component = selectable as IDeviceNodeComponent;
			if (component != null)
				ForceSelection(component.ParentDevice);

			selectable.IsSelected = true;
		}

		/// <summary>
		/// Clears the selection of every sibling of the same kind: channels under the same device,
		/// OEM parameters under the same device, or devices under the same parent. Root devices use
		/// _devices, dummies included.
		/// </summary>
		private void ClearSiblingSelection(ISelectable selectable)
		{
			var component = selectable as IDeviceNodeComponent;
			if (component == null)
				return;

			if (component is IChannelViewModel)
			{
				IDeviceNodeViewModel parentDevice = component.ParentDevice;
				if (parentDevice == null)
					return;

				foreach (ISelectable sibling in parentDevice.ChannelsView.SourceCollection.OfType<ISelectable>().Where(c => !ReferenceEquals(c, selectable)))
				{
					sibling.IsSelected = false;
				}
			}
			else if (component is IOemParameterViewModel)
			{
				IDeviceNodeViewModel parentDevice = component.ParentDevice;
				if (parentDevice == null)
					return;

				foreach (ISelectable sibling in parentDevice.OemParameters.SourceCollection.OfType<ISelectable>().Where(c => !ReferenceEquals(c, selectable)))
				{
					sibling.IsSelected = false;
				}
			}
			else if (component is IDeviceNodeViewModel)
			{
				if (component.ParentDevice != null)
				{
					foreach (IDeviceNodeViewModel sibling in component.ParentDevice.SubDevicesView.SourceCollection.OfType<IDeviceNodeViewModel>().Where(d => !ReferenceEquals(d, selectable)))
					{
						sibling.IsSelected = false;
					}
				}
				else
				{
					foreach (IDeviceNodeViewModel sibling in _devices.Where(d => !ReferenceEquals(d, selectable)))
					{
						sibling.IsSelected = false;
					}
				}
			}
		}

		private static ISelectable GetSelectable(string name, IDeviceNodeViewModel device)
		{
			// Order of search: the device itself, its channels, its OEM parameters, then each sub
			// device recursively.
			if (device.UniqueName.Equals(name, StringComparison.Ordinal))
				return device;

			foreach (IChannelViewModel channel in device.ChannelsView.SourceCollection.OfType<IChannelViewModel>())
			{
				if (channel.UniqueName.Equals(name, StringComparison.Ordinal))
					return channel;
			}

			foreach (IOemParameterViewModel parameter in device.OemParameters.OfType<IOemParameterViewModel>())
			{
				if (parameter.UniqueName.Equals(name, StringComparison.Ordinal))
					return parameter;
			}

			foreach (IDeviceNodeViewModel subDevice in device.SubDevicesView.OfType<IDeviceNodeViewModel>())
			{
				ISelectable selectable = GetSelectable(name, subDevice);
				if (selectable != null)
					return selectable;
			}
			return null;
		}

		/// <summary>
		/// Sets this.LastSelected to the correct value depending on the node that was picked
		/// </summary>
		/// <param name="selection">Node selected</param>
		private void UpdateLastSelected(object selection)
		{
			// A device selection counts only when exactly one root device is selected. For a
			// non-board root, a single selected sub device becomes the last selected device
			// instead. Zero or several selected roots clear it.
			if (selection is IDeviceNodeViewModel)
			{
				if (SelectedDevices.Count() == 1)
				{
					IDeviceNodeViewModel root = SelectedDevices.First();
					// This setter may run twice, once for the root and once for a sub device, and
					// each run restarts monitoring.
					LastSelectedDevice = root;
					if (!root.IsBoard)
					{
						IEnumerable<IDeviceNodeViewModel> selectedSubDevices = root.SubDevicesView.OfType<IDeviceNodeViewModel>().Where(d => d.IsSelected);
						if (selectedSubDevices.Count() == 1)
							LastSelectedDevice = selectedSubDevices.First();
					}
				}
				else
					LastSelectedDevice = null;
			}
			else if (selection is IChannelViewModel)
			{
				// A channel selection updates the last selected device's LastSelectedChannel.
				// Several or no selected channels give null.
				if (LastSelectedDevice != null)
				{
					IEnumerable<IChannelViewModel> selectedChannels = LastSelectedDevice.ChannelsView.OfType<IChannelViewModel>().Where(c => c.IsSelected);
					IChannelViewModel selectedChannel = selectedChannels.Count() == 1 ? selectedChannels.First() : null;
					LastSelectedDevice.LastSelectedChannel = selectedChannel;
					// The variable filter is refreshed only when the single selected channel is
					// the one just clicked.
					if (selectedChannel != null && selectedChannel.Equals(selection))
						AvailableVariables.Refresh();
				}
			}
		}

		/// <summary>
		/// Returns false only when the user cancels; a No answer skips this device but lets the
		/// caller continue.
		/// </summary>
		private bool InternalRemoveDevice(IDeviceNodeViewModel deviceToRemove)
		{
			bool hasWiredVariables = false;
			// A board checks its own channels; any other device checks its sub devices and stops
			// at the first one with a wired channel.
			if (deviceToRemove.IsBoard)
			{
				hasWiredVariables = deviceToRemove.ChannelsView.OfType<IChannelViewModel>().Where(c => c.WiredVariable != null).Any();
			}
			else
			{
				foreach (IDeviceNodeViewModel node in deviceToRemove.SubDevicesView)
				{
					hasWiredVariables = node.ChannelsView.OfType<IChannelViewModel>().Where(c => c.WiredVariable != null).Any();
					if (hasWiredVariables)
						break;
				}
            }

			// The prompt text depends on whether wired channels will be unwired.
			string message = hasWiredVariables ? string.Format(IoWiring.RemoveWiredDeviceQuestion, deviceToRemove.Name) : string.Format(IoWiring.RemoveDeviceQuestion, deviceToRemove.Name);

			if (IoWiringToolSettingsSingleton.Instance.PromptRemoveDevice)
			{
				var result = new MessageBoxCheck(message, string.Format(IoWiring.RemoveDeviceCaption, deviceToRemove.Name), IoWiring.RemoveDeviceCheckBox, false, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
				result.ShowDialog();
				if (result.Result == MessageBoxResult.No)
					return true;
				if (result.Result == MessageBoxResult.Cancel)
					return false;
				// A ticked checkbox turns off later removal prompts for all devices.
				IoWiringToolSettingsSingleton.Instance.PromptRemoveDevice = !result.IsChecked;
			}

			// Channels are unwired before the removal command runs, so wired variables are
			// released before the device node goes away.
			if (deviceToRemove.IsBoard)
			{
				if (hasWiredVariables)
				{
					foreach (IChannelViewModel channelViewModel in deviceToRemove.ChannelsView.SourceCollection.OfType<IChannelViewModel>())
					{
						if (channelViewModel.WiredVariable != null)
							channelViewModel.UnwireVariable();
					}
				}
			}
			else
			{
				if (hasWiredVariables)
				{
					foreach (IDeviceNodeViewModel node in deviceToRemove.SubDevicesView.SourceCollection)
					{
						foreach (IChannelViewModel channelViewModel in node.ChannelsView.SourceCollection.OfType<IChannelViewModel>())
						{
							if (channelViewModel.WiredVariable != null)
								channelViewModel.UnwireVariable();
                        }
					}
				}
			}

			// Running through Do places the removal in the undo history, inside the block that
			// OnRemoveDevice opened.
			var removeDeviceCommand = new RemoveDeviceCommand(_deviceNodeCollectionProvider, deviceToRemove.Node);
			_commandsManager.Do(removeDeviceCommand);
			return true;
		}

		/// <summary>
		/// Fills empty device slots with dummies.
		/// This is done when the user add the first root or when a device is removed
		/// </summary>
		private void FillEmptySlots()
		{
			// Get a list of all the devices in ascending order
			IOrderedEnumerable<IDeviceNodeViewModel> orderedDevices = _devices.OrderBy(d => d.Order);
			// The ordered query is deferred and re-evaluated on each call, so dummies inserted
			// during the loop are seen by later iterations. Example: real devices at 0 and 3 sit
			// at list indexes 0 and 1. At order 1 the element is device 3, so dummies for orders 1
			// and 2 are inserted at indexes 1 and 2, which gives 0, d1, d2, 3.
			if (orderedDevices.Any())
			{
				// Iterate through all the devices in the device slots
				for (var order = 0; order < orderedDevices.Last().Order; order++)
				{
					// Search for the device at the current position
					IDeviceNodeViewModel currentDevice = orderedDevices.ElementAtOrDefault(order);

					// Insert dummies while the current order is smaller
					while (currentDevice != null && order < currentDevice.Order)
					{
						// The insert index equals the order, which relies on the list prefix
						// already matching orders 0..order-1.
						_devices.Insert(order, new DeviceNodeDummyViewModel(order, SlotsOrderOffset));
                        order++;
					}
				}
			}
			// Reverse buffers the ordered sequence before it yields, so removing from _devices
			// inside this loop does not disturb the iteration. Example: 0, 1, d2, d3 loses d3 and
			// d2, leaving 0 and 1.
			foreach (var device in orderedDevices.Reverse().TakeWhile(device => device.IsDummy))
			{
				// Remove any trailing device slots that has not been assigned to a device
				_devices.Remove(device);
                var disposable = device as IDisposable;
				if (disposable != null)
					disposable.Dispose();
			}
			// DevicesView wraps a deferred query, so the refresh is needed to show the inserts and
			// removals.
			DevicesView.Refresh();
		}

		/// <summary>
		/// Updates the list of available devices for a specific <see cref="IAcfIoDeviceNode"/>
		/// </summary>
		/// <param name="newNode"><see cref="IAcfIoDeviceNode"/></param>
		private void UpdateDevices(IAcfIoDeviceNode newNode)
		{
			// SingleOrDefault expects at most one view model per order.
			IDeviceNodeViewModel deviceNodeViewModel = _devices.Where(d => d.Order == newNode.Order).SingleOrDefault();

			if (deviceNodeViewModel != null && deviceNodeViewModel.IsDummy)
			{
				// A dummy at the new node's order is removed, disposed and replaced in place,
				// keeping its list index.
				_devices.Remove(deviceNodeViewModel);

				var disposable = deviceNodeViewModel as IDisposable;
				if (disposable != null)
					disposable.Dispose();

				deviceNodeViewModel = new DeviceNodeViewModel(newNode, this, null);

				_devices.Insert(newNode.Order, deviceNodeViewModel);
			}
			else
			{
				deviceNodeViewModel = new DeviceNodeViewModel(newNode, this, null);

				// With no dummy at that order, the new view model is appended, and FillEmptySlots
				// handles any gap in front of it.
				_devices.Add(deviceNodeViewModel);
			}

			// Mark it as selected to update last selected device
			deviceNodeViewModel.IsSelected = true;
			
			// Also trims any trailing dummies, for instance when the new device takes the last
			// dummy slot.
			FillEmptySlots();
		}

		/// <summary>
		/// Fills the variables library
		/// </summary>
		private void UpdateVariableLibrary()
		{
			var variableCollectionProvider = _resource as IAcfVariableCollectionProvider;
			// A resource without variables leaves the list empty, and the variable view then shows
			// nothing.
			if (variableCollectionProvider == null)
				return;

			// Library variables and variables flagged Deleted are left out. ToList takes a
			// snapshot before the list is filled.
			IEnumerable<IAcfVariable> variables = variableCollectionProvider.Variables.Where(variable =>
				variable.Kind != AcfVariableKind.VariableLib
				&& !variable.Status.HasFlag(AcfElementStatus.Deleted)).ToList();

			foreach (IAcfVariable variable in variables)
			{
				_availableVariables.Add(variable);
			}
		}

		/// <summary>
		/// Attaches all the variables from the library to their respective channels
		/// </summary>
		private void AttachVariablesToChannels()
		{
			foreach (IAcfVariable variable in _availableVariables)
			{
				AttachVariableToChannel(variable);
			}
		}

		private void AttachVariableToChannel(IAcfVariable variable)
		{
			// Nothing is wired for null, deleted, library or channel-less variables.
			if (variable == null 
				|| variable.Status.HasFlag(AcfElementStatus.Deleted) 
				|| variable.Kind == AcfVariableKind.VariableLib 
				|| variable.Channel == null)
				return;
			
			IEnumerable<IChannelViewModel> channelViewModel = GetChannelViewModel(variable);
			// An array variable can match several channels, one per element; each gets the same
			// variable as its WiredVariable.
			foreach (IChannelViewModel d in channelViewModel)
			{
				d.WiredVariable = variable;
			}
		}

		#region Helpers
		/// <summary>
		/// An iterator, so the try block and any error message run only when the result is first
		/// enumerated, and again on each later enumeration. It yields matching channels on real
		/// root devices, then matching channels on the sub devices of non-board roots.
		/// </summary>
		private IEnumerable<IChannelViewModel> GetChannelViewModel(IAcfVariable variable)
		{
			List<string> directVariableNamesForVariable;
			try
			{
				// If the variable is an array, this call will return all direct variables of the array
				directVariableNamesForVariable = variable.GetDirectVariableNames().ToList();
			}
			catch (FormatException)
			{
				// Names that cannot be parsed show a message and yield no channels instead of
				// throwing to the caller.
				ShowErrorWhenShowingWiring(variable);
				yield break;
			}
			catch (OverflowException)
			{
				ShowErrorWhenShowingWiring(variable);
				yield break;
			}

			IEnumerable<IChannelViewModel> channelViewModelsOfVariable =
				_devices.Where(device => !device.IsDummy)
					.SelectMany(device => device.ChannelsView.OfType<IChannelViewModel>(), (device, channel) => new { device, channel })
					.Where(a => directVariableNamesForVariable.Contains(a.channel.DirectVariable.Name))
					.Select(a => a.channel);

			foreach (IChannelViewModel channelViewModel in channelViewModelsOfVariable)
			{
				yield return channelViewModel;
			}

			IEnumerable<IChannelViewModel> subDevicesChannelViewModelsOfVariable =
				_devices.Where(device => !device.IsBoard)
					.SelectMany(device => device.SubDevicesView.OfType<IDeviceNodeViewModel>(), (device, subDevice) => new { device, subDevice })
					.SelectMany(a => a.subDevice.ChannelsView.OfType<IChannelViewModel>(), (a, channel) => new { a, channel })
					.Where(a => directVariableNamesForVariable.Contains(a.channel.DirectVariable.Name))
					.Select(a => a.channel);

			foreach (IChannelViewModel subDeviceChannelViewModel in subDevicesChannelViewModelsOfVariable)
			{
				yield return subDeviceChannelViewModel;
			}
		}

		private static void ShowErrorWhenShowingWiring(IAcfVariable variableCausingTheError)
		{
			// Callers reach this only for variables whose Channel is set, so reading Channel.Name
			// here is safe for them.
			MessageBox.Show(
				string.Format(IoWiring.ProblemShowingWiringMsgBoxMessage, variableCausingTheError.Name, variableCausingTheError.Channel.Name),
				IoWiring.IoWiringCaption + " - " + IoWiring.ProblemShowingWiringMsgBoxTitle,
				MessageBoxButton.OK,
				MessageBoxImage.Hand);
		}

		/// <summary>
		/// Filters the available variables to only show those that can be wired
		/// to the selected channel
		/// </summary>
		/// <param name="obj">Variable to filter</param>
		private bool FilterAvailableVariables(object obj)
		{
			// Variables are hidden unless a board device with I/O device info has a selected
			// channel.
			if (LastSelectedDevice == null || LastSelectedDevice.LastSelectedChannel == null || !LastSelectedDevice.IsBoard)
				return false;

			var deviceInfo = LastSelectedDevice.Info as IAcfIoDeviceInfo;
			if (deviceInfo == null)
				return false;

			var variableToWire = obj as IAcfVariable;
			if (variableToWire == null || string.IsNullOrEmpty(variableToWire.Name))
				return false;

			// Only variables with no validation result at all pass, so already wired ones, which
			// yield VariableAlreadyWired, are hidden here even though the selection dialog accepts
			// them.
			bool areValidationsValid = WireVariableValidator.Validate(variableToWire, LastSelectedDevice.LastSelectedChannel).Count() == 0;

			// Check if this variable can be wired to the selected channel
			return areValidationsValid && variableToWire.GetFullName().IndexOf(_variableSearchText, StringComparison.OrdinalIgnoreCase) != -1;
		}

		/// <summary>
		/// Requires _lastSelectedDevice to be set; StartMonitoring checks this before enumerating.
		/// </summary>
		private IEnumerable<IAcfVariable> GetVariablesToMonitor()
		{
			var variableCollectionProvider = _resource as IAcfVariableCollectionProvider;

			foreach (IChannelViewModel channelViewModel in _lastSelectedDevice.ChannelsView.OfType<IChannelViewModel>())
			{
				IAcfPartialDirectVariable channel = channelViewModel.DirectVariable;
				// A wired channel is monitored through its wired variable; an unwired channel is
				// monitored through its own direct variable. StartMonitoring matches subscriptions
				// back to channels using these same two cases.
				IAcfVariable variableWired = channel.GetWiredVariable(variableCollectionProvider);

				if (variableWired != null)
				{
					yield return variableWired;
					continue;
				}

				yield return channel;
			}
		}
		#endregion

		//Control flow for monitoring:
		//Create a collection of IAcfVariables using the IAcfOnlineSession
		//Create a monitoring session using the collections of IAcfVariables
		//The objects created by the monitoring session implement IAcfMonitoringSubscription
		//Subscribe to the events of the objects that need to respond or be updated (bind them in XAML)
		private void StartMonitoring()
		{
			// Any previous session is stopped first, so switching the selected device replaces the
			// monitored channels rather than adding to them.
			if (_monitoringSession != null)
				StopMonitoring();

			if (!IsRunning || _onlineSessionManager == null || _lastSelectedDevice == null)
				return;

			var variableCollectionProvider = _resource as IAcfVariableCollectionProvider;

			if (variableCollectionProvider == null)
				return;

			// Failures while starting are reported to the output window and status bar when the
			// resource provides an output service, and are not rethrown.
			Action<Exception> respondToException = exception =>
				{
					var acfOutput = Resource.GetService(typeof(IAcfOutput)) as IAcfOutput;
					if (acfOutput != null)
					{
						string message = IoWiring.IoWiringCaption + " - " + IoWiring.ProblemWhenStartingMonitoring + ": " + exception.Message;
						acfOutput.PrintToOutputWindow(message, true, true);
						acfOutput.WriteToStatusBar(message);
					}
				};

			try
			{
				_monitoringSession = _onlineSessionManager.StartMonitoring(GetVariablesToMonitor().ToList(), 333, "IOWiringTool " + _resource.FullName, true, true);
			}
			catch (ArgumentException ex)
			{
				respondToException(ex);
			}
			catch (InvalidOperationException ex)
			{
				respondToException(ex);
			}
			catch (NotSupportedException ex)
			{
				respondToException(ex);
			}

			if (_monitoringSession == null)
				return;

			foreach (IAcfMonitoringSubscription subscription in _monitoringSession.Subscriptions)
			{
				foreach (IChannelViewModel channelViewModel in _lastSelectedDevice.ChannelsView.OfType<IChannelViewModel>())
				{
					// The first comparison matches a wired variable through its Channel; the
					// second matches an unwired channel that is monitored directly. Only the first
					// matching channel receives the subscription.
					if (channelViewModel.DirectVariable == subscription.Variable.Channel || channelViewModel.DirectVariable == subscription.Variable)
					{
						_onlineVariablesMonitored.Add(channelViewModel, subscription);
						break;
					}
				}

				// Subscriptions that match no channel still get the handler and are activated; the
				// handler ignores them because they are not in the map.
				subscription.PropertyChanged += OnSubscriptionPropertyChanged;
				subscription.IsActive = true;
			}
		}

		/// <summary>
		/// Handles disposing of the resource be removing all events
		/// </summary>
		private void UnsubscribeToEvents()
		{
			// Mirrors the subscriptions made in the constructor, InitDevices and
			// InitOnlineSession; each is guarded, because any provider may be absent.
			var variableCollectionProvider = _resource as IAcfVariableCollectionProvider;
			if (variableCollectionProvider != null)
			{
				variableCollectionProvider.Variables.PropertyChanged -= OnVariablesPropertyChanged;
				variableCollectionProvider.Variables.CollectionChanged -= OnVariablesCollectionChanged;
			}
			if (_resource.Parent is IAcfConfiguration)
			{
				_resource.Parent.PropertyChanged -= OnConfigurationPropertyChanged;
			}
			if (_deviceNodeCollectionProvider != null && _deviceNodeCollectionProvider.DevicesNodes != null)
			{
				_deviceNodeCollectionProvider.DevicesNodes.CollectionChanged -= OnDeviceNodesCollectionChanged;
			}
			if (_onlineSessionManager != null)
			{
				_onlineSessionManager.StatusChange -= OnOnlineSessionManagerStatusChange;
			}
		}

		/// <summary>
		/// Updates the UI with the current selection
		/// </summary>
		/// <param name="selection">Object to display in the UI. Can be <see cref="DeviceNodeViewModel"/>, <see cref="ChannelViewModel"/> or some other type</param>
		private void UpdatePropertiesContainer(object selection)
		{
			// Publishes the selection to the Visual Studio properties window. Selection types
			// other than device or channel, null included, publish empty lists and clear it.
			if (_trackSelection == null)
				return;

			var selectionContainer = new Microsoft.VisualStudio.Shell.SelectionContainer(true, false);
			var selectableObjects = new ArrayList();
			var selectedObjects = new ArrayList();

			if (selection is IDeviceNodeViewModel)
			{
				// All selected real roots are offered as selectable objects, and the last one in
				// list order is shown as selected.
				List<IDeviceNodeViewModel> selectedNodes = SelectedDevices.ToList();
				if (selectedNodes.Any())
				{
					selectedObjects.Add(selectedNodes.Last());
				}
				selectedNodes.ForEach(deviceNode => selectableObjects.Add(deviceNode));
			}
			else if (selection is IChannelViewModel && _lastSelectedDevice != null)
			{
				// For channels, the device and its selected channels are selectable and the last
				// selected channel is shown. With no channel selected, the device itself is shown.
				List<ISelectable> selectedNodes = _lastSelectedDevice.ChannelsView.OfType<ISelectable>().Where(c => c.IsSelected).ToList();
				if (selectedNodes.Any())
				{
					selectableObjects.Add(_lastSelectedDevice);
					selectedNodes.ForEach(deviceNode => selectableObjects.Add(deviceNode));
					selectedObjects.Add(selectedNodes.Last());
				}
				else
				{
					selectableObjects.Add(_lastSelectedDevice);
					selectedObjects.Add(_lastSelectedDevice);
				}
			}
			
			selectionContainer.SelectableObjects = selectableObjects;
			selectionContainer.SelectedObjects = selectedObjects;
			// Posted at background priority on the UI dispatcher, so the properties window updates
			// after the current UI work finishes.
			Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, (Action) (() => _trackSelection.OnSelectChange(selectionContainer)));
		}
		#endregion

		#region InternalUsage
		/// <summary>
		/// Initializes the connection to AwOnlineSession
		/// </summary>
		private void InitOnlineSession()
		{
			// Null when the resource offers no online session manager. IsRunning then stays false
			// and monitoring never starts.
			_onlineSessionManager = _resource.GetService(typeof(IAcfOnlineSessionManager)) as IAcfOnlineSessionManager;

			if (_onlineSessionManager != null)
			{
				// Setting IsRunning here raises OnlineStatusChanged during construction.
				IsRunning = _onlineSessionManager.Status == AcfOnlineStatus.Started;

				if (IsRunning)
					StartMonitoring();

				// Subscribed after the initial state is read, so status changes from here on are
				// handled by OnOnlineSessionManagerStatusChange.
				_onlineSessionManager.StatusChange += OnOnlineSessionManagerStatusChange;
			}
		}

		/// <summary>
		/// Populate device nodes from the root IAcfDeviceNodeCollection
		/// </summary>
		private void InitDevices()
		{
			// Set before any dummy is created, because each dummy receives this offset when it is
			// built.
			SlotsOrderOffset = -1;

			var collectionProvider = _resource as IAcfDeviceNodeCollectionProvider;
			if (collectionProvider != null)
			{
				// Nodes that are not I/O device nodes are skipped; sub devices are left to each
				// device view model.
				collectionProvider.DevicesNodes.OfType<IAcfIoDeviceNode>().ForEach(node => _devices.Add(new DeviceNodeViewModel(node, this, null)));
				collectionProvider.DevicesNodes.CollectionChanged += OnDeviceNodesCollectionChanged;
			}

			// The view wraps the deferred OrderBy query rather than _devices itself. It does not
			// see collection changes on its own; each explicit Refresh re-runs the query and
			// re-sorts.
			DevicesView = CollectionViewSource.GetDefaultView(_devices.OrderBy(d => d.Order));
			// The cast requires every item in _devices, dummies included, to implement
			// ISearchable.
			DevicesView.Filter = deviceNode => ((ISearchable)deviceNode).HasText(_deviceSearchText);
		}

		/// <summary>
		/// Populate command bindings for the current instance
		/// </summary>
		private void InitCommandBindings()
		{
			// Each binding is registered for the class and also kept in _commandBindings for the
			// view to attach. Undo and Redo are enabled by the command manager's history.
			var undoCommand = new CommandBinding(ApplicationCommands.Undo, (s, e) => OnUndo(), (s, e) => e.CanExecute = _commandsManager.CanUndo);
			CommandManager.RegisterClassCommandBinding(typeof(IoWiringViewModel), undoCommand);
			_commandBindings.Add(undoCommand);

			var redoCommand = new CommandBinding(ApplicationCommands.Redo, (s, e) => OnRedo(), (s, e) => e.CanExecute = _commandsManager.CanRedo);
			CommandManager.RegisterClassCommandBinding(typeof(IoWiringViewModel), redoCommand);
			_commandBindings.Add(redoCommand);

			// Delete is routed to RemoveDeviceCommand and shares its enabled state.
			var deleteCommand = new CommandBinding(ApplicationCommands.Delete, (s, e) => RemoveDeviceCommand.Execute(null), (s, e) => e.CanExecute = RemoveDeviceCommand.CanExecute(null));
			CommandManager.RegisterClassCommandBinding(typeof(IoWiringViewModel), deleteCommand);
			_commandBindings.Add(deleteCommand);

			// SelectAll selects only real root devices, yet it is enabled as soon as the list
			// holds any entry, dummies included.
			var selectAllCommand = new CommandBinding(ApplicationCommands.SelectAll, (s, e) => _devices.Where(d => !d.IsDummy).ForEach(d => d.IsSelected = true), (s, e) => e.CanExecute = _devices.Count > 0);
			CommandManager.RegisterClassCommandBinding(typeof(IoWiringViewModel), selectAllCommand);
			_commandBindings.Add(selectAllCommand);

			// This is needed to make sure that the keyboard shortcut in the MainMenu is honored
			var saveCommand = new CommandBinding(ApplicationCommands.Save, (s, e) => { }, (s, e) => e.CanExecute = false);
			CommandManager.RegisterClassCommandBinding(typeof(IoWiringViewModel), saveCommand);
			_commandBindings.Add(saveCommand);
		}
		#endregion
	}
}
