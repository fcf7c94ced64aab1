/*
 * A WPF view model for one IO device node of the wiring tool. Its constructor recursively builds
 * child view models for sub-devices, creates one channel view model per direct variable and one
 * OEM parameter view model per writable variable, and exposes each set through a collection view
 * sorted by Order or by name. Edits to alias, comment, mode and order go through the shared
 * IoWiring commands manager as undoable commands. While that manager is undoing, redoing or
 * executing an action, the setters write straight to the node instead. Instances subscribe to the
 * settings singleton and to their channels' PropertyChanged events, and Dispose removes those
 * handlers and disposes channels and sub-devices.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Workbench.Aam.DebugVariableControl;
using ZalveLia.Workbench.ComponentModel.TypeDescription;
using ZalveLia.Workbench.IoWiringTool.Commands;
using ZalveLia.Workbench.IoWiringTool.Settings;
using ZalveLia.Workbench.IoWiringTool.ViewPoints;
using ZalveLia.Workbench.Wpf;
using ZalveLia.Workbench.Wpf.Core;
using ZalveLia.Workbench.Wpf.Extensions;

namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    [TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy<DeviceNodeViewPoint>))]
    [DebuggerDisplay("{Name}")]
    public class DeviceNodeViewModel : ObservableObject, IDeviceNodeViewModel, ISelectable, IDeviceNodeComponent, ISearchable, IDisposable, IAcfDocumentedPart, IAcfNotifyChange, IAcfPart, INotifyPropertyChanging
    {
        /// <summary>
        /// Null when the node isn't a device collection provider. IsBoard and InitChildrenDevices
        /// treat that case as a leaf with no sub-devices.
        /// </summary>
        private readonly IAcfDeviceNodeCollectionProvider _deviceNodeCollectionProvider;
        private readonly IIoWiringViewModel _ioWiring;
        private readonly ObservableCollection<IOemParameterViewModel> _oemParameters = new ObservableCollection<IOemParameterViewModel>();
        private readonly ObservableCollection<IChannelViewModel> _channels = new ObservableCollection<IChannelViewModel>();
        private readonly ObservableCollection<IDeviceNodeViewModel> _subDevices = new ObservableCollection<IDeviceNodeViewModel>();
        private bool _isDisposed;
        private bool _isSelected;
        private bool _isExpanded;
        private RelayCommand _resetOemParametersCommand;
        private RelayCommand _freeSelectedChannelsCommand;
        private RelayCommand<IChannelViewModel> _lockSelectedChannelsCommand;
        private RelayCommand _expandCommand;
        private RelayCommand _collapseCommand;
        private RelayCommand _expandAllCommand;
        private RelayCommand _collapseAllCommand;

        /// <summary>
        /// Null for a top-level device. It is set by the constructor argument and read by
        /// ParentOrder, Name and the selection logic.
        /// </summary>
        private readonly IDeviceNodeViewModel _parentViewModel;

        /// <summary>
        /// The offset lives on the shared IoWiring view model, so all devices built with the same
        /// instance read and write one value. The getter returns -1 when there is no IoWiring, and
        /// InitializeOrderOffset also takes -1 to mean the offset is not computed yet. The setter
        /// does nothing when IoWiring is null.
        /// </summary>
        protected int SlotsOrderOffset
        {
            get
            {
                return _ioWiring == null ? -1 : _ioWiring.SlotsOrderOffset;
            }
            set
            {
                if (_ioWiring != null)
                    _ioWiring.SlotsOrderOffset = value;
            }
        }

        public IAcfDeviceInfo Info
        {
            get { return Node.Info; }
        }

        public string DataTypeName
        {
            get
            {
                // Only boards report a data type, and the cast assumes that a board's Info is an
                // IAcfIoDeviceInfo.
                if (!IsBoard)
                    return string.Empty;
                var info = Info as IAcfIoDeviceInfo;
                return info.DataType.Name;
            }
        }

        public string Direction
        {
            get
            {
                if (!IsBoard)
                    return string.Empty;
                var info = Info as IAcfIoDeviceInfo;
                return (info.ChannelKind).ToString();
            }
        }

        public IAcfIoDeviceNode Node { get; private set; }

        public string Alias
        {
            get
            {
                // The alias comes from the node only when the node implements IAcfAlias. Otherwise
                // the alias is empty, which makes Name fall back to the index format.
                if (!SupportsAlias)
                    return string.Empty;
                return ((IAcfAlias)Node).Alias;
            }

            set
            {
                if (!SupportsAlias)
                    return;

                // The direct branch runs while the commands manager is replaying or executing, so
                // no second command is created. Name is notified too because the display name
                // embeds the alias.
                if (_ioWiring.CommandsManager.IsDoingUndoRedo || _ioWiring.CommandsManager.IsExecutingAction)
                {
                    ((IAcfAlias)Node).Alias = value;
                    NotifyPropertyChanged(() => Alias);
                    NotifyPropertyChanged(() => Name);
                }
                else
                {
                    //execute command that may be undone/redone later
                    var command = new DeviceAliasCommand(this, _ioWiring, value);
                    _ioWiring.CommandsManager.Do(command);
                }
            }
        }

        public bool IsVirtual
        {
            get { return Node.IsVirtual; }
            set
            {
                if (_ioWiring.CommandsManager.IsDoingUndoRedo || _ioWiring.CommandsManager.IsExecutingAction)
                {
                    Node.IsVirtual = value;
                    // Sub-device view models share the same IoWiring instance, so while this flag
                    // holds their setters also take the direct branch rather than queuing their
                    // own commands.
                    if (_subDevices.Any())
                        _subDevices.ForEach(d => d.IsVirtual = value);
                    NotifyPropertyChanged(() => IsVirtual);
                }
                else
                {
                    //execute command that may be undone/redone later
                    var command = new DeviceModeCommand(this, _ioWiring, value);
                    _ioWiring.CommandsManager.Do(command);
                }
            }
        }

        public bool SupportsAlias
        {
            get { return Node is IAcfAlias; }
        }

        public string Comment
        {
            get { return Node.Comment; }

            set
            {
                if (_ioWiring.CommandsManager.IsDoingUndoRedo || _ioWiring.CommandsManager.IsExecutingAction)
                {
                    Node.Comment = value;
                    NotifyPropertyChanged(() => Comment);
                }
                else
                {
                    //execute command that may be undone/redone later
                    var command = new DeviceCommentCommand(this, _ioWiring, value);
                    _ioWiring.CommandsManager.Do(command);
                }
            }
        }

        public int Order
        {
            get { return Node.Order; }
            set
            {
                // The order is changed through the IoWiring view model rather than on the node,
                // and then Name and the channel views are refreshed because both depend on the
                // order.
                if (_ioWiring.CommandsManager.IsDoingUndoRedo || _ioWiring.CommandsManager.IsExecutingAction)
                {
                    _ioWiring.SetDeviceOrder(this, value);
                    NotifyPropertyChanged(() => Order);
                    NotifyPropertyChanged(() => Name);
                    RefreshChannels();
                }
                else
                {
                    //execute command that may be undone/redone later
                    var command = new DeviceOrderCommand(this, _ioWiring, value);
                    _ioWiring.CommandsManager.Do(command);
                }
            }
        }

        public int ParentOrder
        {
            // -1 marks a top-level device. Name and InitializeOrderOffset use it to decide whether
            // the slot offset applies.
            get { return _parentViewModel != null ? _parentViewModel.Order : -1; }
        }

        public int NumberOfChannels
        {
            get
            {
                // This counts the node's direct variables directly and does not depend on the
                // _channels collection.
                if (Node is IAcfDirectVariableCollectionProvider)
                    return ((IAcfDirectVariableCollectionProvider)Node).DirectVariables.Count();
                return 0;
            }
        }

        public int NbMinChannel
        {
            get
            {
                // Non-board devices report 0 for both channel limits, and board info is cast to
                // IAcfIoDeviceInfo the same way as in DataTypeName.
                if (!IsBoard)
                    return 0;
                var info = Info as IAcfIoDeviceInfo;
                return info.NbMinChannel;
            }
        }

        public int NbMaxChannel
        {
            get
            {
                if (!IsBoard)
                    return 0;
                var info = Info as IAcfIoDeviceInfo;
                return info.NbMaxChannel;
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }

            set
            {
                // The early return stops repeated sets from re-running the parent and sibling
                // propagation and the IoWiring selection update.
                if (value == _isSelected)
                    return;

                _isSelected = value;
                // Siblings and children are adjusted before IoWiring is told about the selection
                // and before the change notification is raised.
                UpdateSiblingSelection(value);
                IoWiringInstance.UpdateSelection(this);
                NotifyPropertyChanged(() => IsSelected);
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                // While AlwaysExpandDevices is on, any assignment is forced to true, but the
                // notification is still raised.
                _isExpanded = IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices ? true : value;
                NotifyPropertyChanged(() => IsExpanded);
            }
        }

        public bool IsDummy
        {
            get { return false; }
        }

        public string Name
        {
            // Example: with ShowFullDeviceName off, a top-level device with Order 2,
            // SlotsOrderOffset 1 and no alias shows "3". A child of it with Order 1 and alias
            // "Motor" shows "3: 1: Motor", because the offset is added only when ParentOrder is
            // -1.
            get
            {
                string deviceName;
                if (IoWiringToolSettingsSingleton.Instance.ShowFullDeviceName)
                {
                    deviceName = string.Format("{0}: {1}", ParentOrder == -1 ? Order + SlotsOrderOffset : Order, Info.Name);
                    return _parentViewModel == null ? deviceName : string.Format("{0}: {1}", _parentViewModel.Name, deviceName);
                }

                //can it use the alias?
                if (string.IsNullOrEmpty(Alias))
                {
                    // can't use the alias, so use the index
                    deviceName = (ParentOrder == -1 ? Order + SlotsOrderOffset : Order).ToString(CultureInfo.InvariantCulture);
                    return _parentViewModel == null ? deviceName : string.Format("{0}: {1}", _parentViewModel.Name, deviceName);
                }
                //we can use the alias
                deviceName = string.Format("{0}: {1}", ParentOrder == -1 ? Order + SlotsOrderOffset : Order, Alias);
                return _parentViewModel == null ? deviceName : string.Format("{0}: {1}", _parentViewModel.Name, deviceName);
            }
        }

        public string UniqueName
        {
            get
            {
                return Name;
            }
        }

        public bool IsBoard
        {
            get
            {
                // A device counts as a board when it can't hold sub-devices or its collection of
                // device nodes is empty. Boards are the devices that expose data type, direction
                // and channel limits.
                if (_deviceNodeCollectionProvider == null)
                    return true;
                return !_deviceNodeCollectionProvider.DevicesNodes.Any();
            }
        }

        public IIoWiringViewModel IoWiringInstance
        {
            get { return _ioWiring; }
        }

        public ICollectionView OemParameters { get; private set; }

        public IDeviceNodeViewModel ParentDevice
        {
            get { return _parentViewModel; }
        }

        public ICollectionView ChannelsView { get; private set; }

        public ICollectionView SubDevicesView { get; private set; }

        public IChannelViewModel LastSelectedChannel
        {
            get { return _lastSelectedChannel; }
            set
            {
                _lastSelectedChannel = value;
                NotifyPropertyChanged(() => LastSelectedChannel);
            }
        }

        private IChannelViewModel _lastSelectedChannel;

        /// <summary>
        /// Gets the reset oem parameters command.
        /// </summary>
        public ICommand ResetOemParametersCommand
        {
            get
            {
                // Each command is created once on first access and cached in its field, so
                // bindings always receive the same instance.
                return _resetOemParametersCommand ?? (_resetOemParametersCommand = new RelayCommand(
                    c =>
                    {
                        OnResetOemParameters();
                    }, c => !_ioWiring.IsRunning && CanResetOemParameters()));
            }
        }

        /// <summary>
        /// Gets the free selected channels command.
        /// </summary>
        public ICommand FreeSelectedChannelsCommand
        {
            get
            {
                return _freeSelectedChannelsCommand ?? (_freeSelectedChannelsCommand = new RelayCommand(
                    c =>
                    {
                        OnFreeSelectedChannels();
                    }, c => !_ioWiring.IsRunning && CanFreeSelectedChannels()));
            }
        }

        /// <summary>
        /// Gets the lock selected channels command.
        /// </summary>
        public ICommand LockSelectedChannelsCommand
        {
            get
            {
                // Unlike freeing or resetting, locking can only run while IoWiring is running, and
                // it needs at least one selected channel.
                return _lockSelectedChannelsCommand ?? (_lockSelectedChannelsCommand = new RelayCommand<IChannelViewModel>(
                    OnLockSelectedChannels, c => _ioWiring.IsRunning && _channels.Where(channel => channel.IsSelected).Any()));
            }
        }

        public ICommand ExpandCommand
        {
            // Expand and collapse both toggle IsExpanded. Their can-execute checks pick which one
            // applies, and both are disabled while devices are forced to stay expanded.
            get { return _expandCommand ?? (_expandCommand = new RelayCommand(c => IsExpanded = !IsExpanded, c => !IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices && !IsExpanded)); }
        }

        public ICommand CollapseCommand
        {
            get { return _collapseCommand ?? (_collapseCommand = new RelayCommand(c => IsExpanded = !IsExpanded, c => !IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices && IsExpanded)); }
        }

        public ICommand ExpandAllCommand
        {
            get
            {
                return _expandAllCommand ?? (_expandAllCommand = new RelayCommand(c =>
                {
                    // Only direct sub-devices and this device are expanded. Deeper descendants
                    // keep their state.
                    _subDevices.ForEach(device => device.IsExpanded = true);
                    IsExpanded = true;
                }, c => !IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices && (!IsExpanded || _subDevices.Where(d => !d.IsExpanded).Any())));
            }
        }

        public ICommand CollapseAllCommand
        {
            get
            {
                return _collapseAllCommand ?? (_collapseAllCommand = new RelayCommand(c =>
                {
                    _subDevices.ForEach(device => device.IsExpanded = false);
                    IsExpanded = false;
                }, c => !IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices && (IsExpanded || _subDevices.Where(d => d.IsExpanded).Any())));
            }
        }

        /// <summary>
        /// Determines whether the OEM parameters can be reset.
        /// </summary>
        private bool CanResetOemParameters()
        {
            return true;
        }

        private void OnResetOemParameters()
        {
            MessageBox.Show("To Do");
        }

        private bool CanFreeSelectedChannels()
        {
            // Freeing is enabled only when at least one selected channel actually has a wired
            // variable.
            return _channels.Any(c => c.IsSelected && c.WiredVariable != null);
        }

        private void OnFreeSelectedChannels()
        {
            try
            {
                // Every unwire between BeginBlock and CloseBlock is grouped into one block. The
                // finally clause closes the block even if an unwire throws.
                _ioWiring.CommandsManager.BeginBlock();
                // ToList takes a snapshot of the matching channels before any channel is unwired.
                _channels.Where(c => c.IsSelected && c.WiredVariable != null).ToList()
                    .ForEach(channel => channel.UnwireVariable());
            }
            finally
            {
                _ioWiring.CommandsManager.CloseBlock();
            }
        }

        private void OnLockSelectedChannels(IChannelViewModel channelViewModel)
        {
            // Locking needs the debug variable control from IoWiring. Without it the command does
            // nothing.
            IWbDebugVariableControl wbDebugVariableControl = _ioWiring.GetWbDebugVariableControl();
            if (wbDebugVariableControl == null)
                return;

            // With no argument, the first selected channel is used. If no channel is selected,
            // nothing happens.
            if (channelViewModel == null)
                channelViewModel = _channels.FirstOrDefault(c => c.IsSelected);

            if (channelViewModel == null)
                return;

            // A channel passed in that isn't selected becomes the only selection, so the loop
            // below acts on that channel alone.
            if (!channelViewModel.IsSelected)
            {
                //Unselect all channels.
                _channels.ForEach(c => c.IsSelected = false);

                //Make sure the last channel is also selected.
                channelViewModel.IsSelected = true;
            }

            // The target state comes from the one channel alone and is applied to every selected
            // channel. For example, if the clicked channel is unlocked, all selected channels are
            // forced to locked.
            bool willBeLocked = !channelViewModel.IsLocked;
            //Lock the selected channel
            foreach (IChannelViewModel channel in _channels.Where(c => c.IsSelected))
            {
                IAcfMonitoringSubscription subscription = _ioWiring.GetSubscription(channel);
                // Selected channels with no monitoring subscription are skipped.
                if (subscription != null)
                {
                    if (!wbDebugVariableControl.ShowLockConfirmation(subscription.Variable.Name, willBeLocked))
                    {
                        // When the user declines, the channel's IsLocked is set back to the state
                        // it had before and nothing is written.
                        channel.IsLocked = !willBeLocked;
                    }
                    else
                    {
                        subscription.Write(willBeLocked, AcfMonitoringValueType.Forced);
                    }
                }
            }
        }

        public bool HasText(string toSearch)
        {
            if (string.IsNullOrEmpty(toSearch))
                return true;

            // Order is concatenated as its number text, so searching "3" matches a device with
            // Order 3. The comparison ignores case.
            var textToValidate = Info.Name + Alias + DataTypeName + Direction + Comment + Order + Info.Description;
            var isTextContainedOnTextToValidate = textToValidate.IndexOf(toSearch, StringComparison.OrdinalIgnoreCase) >= 0;

            // Sub-devices are searched only when this device's own text doesn't match. The check
            // recurses through every level because each sub-device runs the same HasText.
            if (!_subDevices.Any() || isTextContainedOnTextToValidate)
                return isTextContainedOnTextToValidate;

            return _subDevices.Any(deviceNode =>
            {
                var searchable = deviceNode as ISearchable;
                return searchable != null && searchable.HasText(toSearch);
            });
        }

        public enum DeviceNameDisplayMode
        {
            Full,
            AliasIndex
        }

        #region IAcfDocumentedPart Members

        [ReadOnly(true)]
        public string Documentation
        {
            get
            {
                var documentedPart = Info as IAcfDocumentedPart;
                if (documentedPart == null)
                    return string.Empty;
                return documentedPart.Documentation;
            }
            set
            {
                var documentedPart = Info as IAcfDocumentedPart;
                if (documentedPart != null)
                    documentedPart.Documentation = value;
            }
        }

        public bool IsRtfAccepted
        {
            get { return false; }
        }

        #endregion

        #region INotifyPropertyChanging Members

        public event PropertyChangingEventHandler PropertyChanging;

        public void OnPropertyChanging(PropertyChangingEventArgs e)
        {
            PropertyChangingEventHandler tmp = PropertyChanging;
            if (tmp != null) tmp(this, e);
        }

        #endregion

        #region Change Notification Members

        [Obsolete("Not implemented. Please remove all usages of this property.", true)]
        [Browsable(false)]
        public object SyncRoot
        {
            get { return null; }
        }

        public event ListChangedEventHandler ListChanged;

        public void OnListChanged(ListChangedEventArgs e)
        {
            ListChangedEventHandler tmp = ListChanged;
            if (tmp != null) tmp(this, e);
        }

        #endregion

        #region IAcfPart Members

        public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged,
            ListChangedEventHandler onListChanged)
        {
        }

        #endregion

        #region Event Handlers

        private void SettingsInstancePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every device listens to the settings singleton, so changing ShowFullDeviceName
            // refreshes the Name of each device.
            if (e.PropertyName.Equals("ShowFullDeviceName"))
            {
                //since we always raise notification event for the ShowFullDeviceName property,
                //other devices can be notified and do what they need to do to update its value.
                NotifyPropertyChanged(() => Name);
            }
            // Turning AlwaysExpandDevices off leaves the current expansion state unchanged. Only
            // turning it on forces expansion.
            if (e.PropertyName.Equals("AlwaysExpandDevices"))
            {
                if (IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices)
                    IsExpanded = true;
            }
        }

        /// <summary>
        /// The update is posted to the dispatcher of the thread raising the event, so the
        /// collection view is refreshed after the current property change has finished.
        /// </summary>
        private void ChannelViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("WiredVariable") || e.PropertyName.Equals("LogicalValue") ||
                e.PropertyName.Equals("PhysicalValue") || e.PropertyName.Equals("IsLocked"))
            {
                //We need to notify the channels collection view because of how collection view manages
                //fields that can have an editable behavior. If we do not do this, the channel view model
                //would be partial update and the field that is being edited would show the value before
                //editing was initiated.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(
                    new Action<IChannelViewModel>(NotifyChannelsCollectionViewThatChannelChanged), sender);
            }
        }

        private void NotifyChannelsCollectionViewThatChannelChanged(object channelThatChanged)
        {
            // EditItem followed by CommitEdit makes an editable view re-read the item. Views that
            // aren't editable are left alone.
            var view = ChannelsView as IEditableCollectionView;
            if (view == null)
                return;
            view.EditItem(channelThatChanged);
            view.CommitEdit();
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceNodeViewModel"/> class.
        /// </summary>
        /// <param name="deviceNode">The device node.</param>
        /// <param name="ioWiring">The IoWiring instance.</param>
        /// <param name="parentViewModel"></param>
        public DeviceNodeViewModel(IAcfIoDeviceNode deviceNode, IIoWiringViewModel ioWiring, IDeviceNodeViewModel parentViewModel = null)
        {
            // Node must be assigned before the Init methods run, because all three read it.
            _ioWiring = ioWiring;
            Node = deviceNode;
            _deviceNodeCollectionProvider = Node as IAcfDeviceNodeCollectionProvider;
            InitDirectVariables();
            InitOemParameters();
            // Children are constructed with this instance as their parent. Their ParentOrder reads
            // this.Order, which works because Node is already set.
            InitChildrenDevices();
            IoWiringToolSettingsSingleton.Instance.PropertyChanged += SettingsInstancePropertyChanged;
            // The initial expansion state follows the setting. Turning on the singleton
            // subscription here is why Dispose must be called to release the instance.
            IsExpanded = IoWiringToolSettingsSingleton.Instance.AlwaysExpandDevices;
            _parentViewModel = parentViewModel;
            // This runs last, after _parentViewModel is assigned, so ParentOrder is correct.
            // Children ran their own version earlier inside InitChildrenDevices.
            InitializeOrderOffset(deviceNode);
        }

        private void InitializeOrderOffset(IAcfIoDeviceNode deviceNode)
        {
            var directVariableCollectionProvider = deviceNode as IAcfDirectVariableCollectionProvider;
            if (directVariableCollectionProvider != null)
            {
                // Only the first device with direct variables to reach this point computes the
                // shared offset. Children are created before their parent finishes, so a child may
                // set it first using its parent's order.
                if (SlotsOrderOffset == -1)
                {
                    var firstDirectVariable = directVariableCollectionProvider.DirectVariables.FirstOrDefault();
                    if (firstDirectVariable != null)
                    {
                        string firstVariableName = firstDirectVariable.Name;

                        // A null or empty first variable name leaves the offset at -1.
                        if (firstVariableName == null || string.IsNullOrEmpty(firstVariableName))
                            return;
                        var index = 0;
                        //Searching the first digit
                        while (index < firstVariableName.Length && !Char.IsDigit(firstVariableName, index))
                            index++;

                        // A name containing no digit leaves the offset unset.
                        if (index >= firstVariableName.Length)
                            return;

                        var firstInputVariablePartOfName = firstVariableName.Substring(index);

                        // Example: for the name "_0003_Ch0001", the text from the first digit is
                        // "0003_Ch0001". Splitting on '.' and '_' gives "0003", which parses to 3.
                        // For a top-level device with Order 2, the offset becomes 1. If the first
                        // part isn't an integer, int.Parse throws.
                        var splitDotPartOfName = firstInputVariablePartOfName.Split('.', '_');

                        //first format => _0001_Ch0001, _0002_Ch0001, _0003_Ch0001 ...
                        //second format => _0001.AIN0001, _0002.AIN0001, _0003.AIN0001 ...
                        int deviceOrder = int.Parse(splitDotPartOfName[0].Trim('_'));
                        int parentOrderOrDeviceOrder = (ParentOrder == -1 ? deviceNode.Order : ParentOrder);
                        SlotsOrderOffset = (deviceOrder - parentOrderOrDeviceOrder);
                    }
                }
            }
        }

        public void FreeAllChannels()
        {
            try
            {
                // This is the same grouped-block pattern as OnFreeSelectedChannels, applied to
                // every wired channel regardless of selection.
                _ioWiring.CommandsManager.BeginBlock();
                _channels.Where(channel => channel.WiredVariable != null).ForEach(channel => channel.UnwireVariable());
            }
            finally
            {
                _ioWiring.CommandsManager.CloseBlock();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public bool HasWiredVariables()
        {
            // For a device with sub-devices, only the sub-devices are checked, recursively. The
            // device's own channels count only on a board.
            if (!IsBoard)
                return _subDevices.Any(d => d.HasWiredVariables());

            return _channels.Any(c => c.WiredVariable != null);
        }

        protected virtual void Dispose(bool disposing)
        {
            // A second call does nothing. Because the flag is set only in the disposing path, a
            // call with disposing false also leaves the instance marked as not disposed.
            if (_isDisposed)
                return;

            if (!disposing)
                return;

            // The handlers are removed before the channels are disposed. The cast assumes every
            // channel is a ChannelViewModel, which InitDirectVariables guarantees.
            foreach (var channel in _channels.Cast<ChannelViewModel>())
            {
                channel.PropertyChanged -= ChannelViewModelPropertyChanged;
            }

            IoWiringToolSettingsSingleton.Instance.PropertyChanged -= SettingsInstancePropertyChanged;

            foreach (IChannelViewModel channelViewModel in _channels)
            {
                channelViewModel.Dispose();
            }

            // Sub-devices are disposed recursively and then cleared, so this view model no longer
            // holds them.
            if (_subDevices != null && _subDevices.Any())
            {
                foreach (IDisposable deviceViewModel in _subDevices)
                {
                    deviceViewModel.Dispose();
                }
                _subDevices.Clear();
            }
            _isDisposed = true;
        }

        private void InitChildrenDevices()
        {
            // The sorted view is created before the early return, so SubDevicesView is never null
            // even for leaf devices.
            SubDevicesView = CollectionViewSource.GetDefaultView(_subDevices);
            SubDevicesView.SortDescriptions.Add(new SortDescription("Order", ListSortDirection.Ascending));
            if (_deviceNodeCollectionProvider == null)
                return;

            // add only devices which are not yourself ('this')
            foreach (IAcfDeviceNode deviceNode in _deviceNodeCollectionProvider.DevicesNodes.Where(d => d != this))
            {
                var dnodeVM = new DeviceNodeViewModel((IAcfIoDeviceNode)deviceNode, _ioWiring, this);
                _subDevices.Add(dnodeVM);
            }
        }

        private void InitOemParameters()
        {
            var variableCollectionProvider = Node as IAcfVariableCollectionProvider;
            if (variableCollectionProvider != null)
            {
                // Read-only variables are excluded, so OEM parameters are only variables the user
                // can change.
                IAcfVariable[] variables = variableCollectionProvider.Variables.OfType<IAcfVariable>().Where(v => v.AccessRights != AcfReadWriteAccess.ReadOnly).ToArray();
                foreach (IAcfVariable variable in variables)
                {
                    _oemParameters.Add(new OemParameterViewModel(variable, this));
                }
            }

            // The view wraps a name-sorted List copy rather than _oemParameters itself, so it
            // shows the parameters as they were at construction.
            OemParameters = CollectionViewSource.GetDefaultView(_oemParameters.OrderBy(o => o.Name).ToList());
        }

        private void InitDirectVariables()
        {
            // ChannelsView is set before the early returns, so it exists even for a device with no
            // direct variables. RefreshChannels and NotifyChannelsCollectionViewThatChannelChanged
            // depend on that.
            ChannelsView = CollectionViewSource.GetDefaultView(_channels);
            ChannelsView.SortDescriptions.Add(new SortDescription("Order", ListSortDirection.Ascending));

            var directVariableCollectionProvider = Node as IAcfDirectVariableCollectionProvider;

            if (directVariableCollectionProvider == null)
                return;

            if (!directVariableCollectionProvider.DirectVariables.Any())
                return;

            foreach (IAcfPartialDirectVariable directVariable in directVariableCollectionProvider.DirectVariables)
            {
                var channel = new ChannelViewModel(directVariable, this);
                // Each channel's PropertyChanged handler is removed again in Dispose.
                channel.PropertyChanged += ChannelViewModelPropertyChanged;
                _channels.Add(channel);
            }
        }

        /// <summary>
        /// Updates the siblings' selections when the IsSelected property changes for this instance
        /// </summary>
        private void UpdateSiblingSelection(bool value)
        {
            bool hasParent = _parentViewModel != null;
            if (value)
            {
                // Selecting a child whose parent isn't selected deselects every device in the
                // IoWiring devices view except that parent, then selects the parent. The parent's
                // setter then applies the same rules one level up.
                if (hasParent && !_parentViewModel.IsSelected)
                {
                    // make all siblings unselected
                    IEnumerable<IDeviceNodeViewModel> devices = _ioWiring.DevicesView.SourceCollection.OfType<IDeviceNodeViewModel>();
                    devices.Where(d => !ReferenceEquals(d, _parentViewModel)).ForEach(d => d.IsSelected = false);

                    // make the parent selected
                    _parentViewModel.IsSelected = true;
                }
            }
            else
            {
                // children to unselected
                if (_subDevices.Count > 0)
                {
                    // Deselecting cascades to direct children, and each child's setter continues
                    // the cascade down the tree.
                    _subDevices.ForEach(d => d.IsSelected = false);
                }
            }
        }

        private void RefreshChannels()
        {
            // Refreshing re-applies the Order sort. Sub-device channel views are refreshed too,
            // because their display depends on this device's order through ParentOrder.
            if (ChannelsView != null)
                ChannelsView.Refresh();

            _subDevices.ForEach(d => d.ChannelsView.Refresh());
        }

        public override string ToString()
        {
            return UniqueName;
        }
    }
}
