namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    using System.ComponentModel;
    using System.Windows.Input;
    using ZalveLia.Acf.Control.Network;
    
    /// <summary>
    /// View model interface of a compound object, the device node.
    /// </summary>
    public interface IDeviceNodeViewModel : ISelectable, IDeviceNodeComponent
    {
        /// <summary>
        /// Check whether this instance is a dummy (placeholder) device.
        /// </summary>
        bool IsDummy { get; }

        /// <summary>
        /// Gets the device node.
        /// </summary>
        /// <value>
        /// Device node.
        /// </value>
        IAcfIoDeviceNode Node { get; }
        
        /// <summary>
        /// Gets the info about the slot where this device is located.
        /// </summary>
        /// <value>
        /// The info.
        /// </value>
        IAcfDeviceInfo Info { get; }

        /// <summary>
        /// Gets an instance of the IO wiring view containing the current channel.
        /// </summary>
        /// <value>
        /// IO wiring view instance.
        /// </value>
        IIoWiringViewModel IoWiringInstance { get; }

        /// <summary>
        /// Gets name of the device.
        /// </summary>
        /// <value>
        /// Name of the device.
        /// </value>
        string Name { get; }

        /// <summary>
        /// Return true if its our device board.
        /// </summary>
        /// <value>
        /// <c>true</c> if [is board]; otherwise, <c>false</c>.
        /// </value>
        bool IsBoard { get; }

        /// <summary>
        /// Gets or sets the alias of the device.
        /// An alias is a user defined name that is unique to identifier a device on controller physical synbols.
        /// </summary>
        /// <value>
        /// The alias.
        /// </value>
        string Alias { get; set; }

        /// <summary>
        /// Gets a value indicating whether device supports alias.
        /// </summary>
        /// <value>
        ///   <c>true</c> if device supports alias; otherwise, <c>false</c>.
        /// </value>
        bool SupportsAlias { get; }

        /// <summary>
        /// Gets or sets the comment of the device.
        /// </summary>
        /// <value>
        /// User defined comment on the device.
        /// </value>
        string Comment { get; set; }

        /// <summary>
        /// Gets or sets a value determining if the device is expanded.
        /// </summary>
        /// <value>
        /// <c>true</c> if expanded; otherwise, <c>false</c>.
        /// </value>
        bool IsExpanded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this device is virtual.
        /// </summary>
        /// <value>
        /// <c>true</c> if this device is virtual; otherwise, <c>false</c>.
        /// </value>
        bool IsVirtual { get; set; }

        /// <summary>
        /// Gets or sets the order of this device (a slot order).
        /// </summary>
        /// <value>
        /// Slot index where the device is located.
        /// </value>
        int Order { get; set; }

        /// <summary>
        /// Gets the parent order.
        /// </summary>
        /// <value>
        /// The parent order.
        /// </value>
        int ParentOrder { get; }

        /// <summary>
        /// Gets number of channel defined on the device.
        /// </summary>
        /// <value>
        /// Channels number.
        /// </value>
        int NumberOfChannels { get; }

        /// <summary>
        /// Gets or sets the last selected channel.
        /// </summary>
        /// <value>
        /// The last selected channel.
        /// </value>
        IChannelViewModel LastSelectedChannel { get; set; }

        /// <summary>
        /// Gets locks the selected channels commmand.
        /// </summary>
        /// <value>
        /// The lock selected channels commmand.
        /// </value>
        /// <remarks>
        /// If some channels are selected those channels are lock from being affected to a variable in the IO view.
        /// </remarks>
        ICommand LockSelectedChannelsCommand { get; }

        /// <summary>Return if at least one variable is wired on the device.</summary>
        bool HasWiredVariables();

        /// <summary>Free the wiring of all channels.</summary>
        void FreeAllChannels();

        /// <summary>Gets the sub devices view.</summary>
        ICollectionView SubDevicesView { get; }

        /// <summary>Gets the channels view.</summary>
        ICollectionView ChannelsView { get; }

        /// <summary>Gets the oem parameters view.</summary>
        ICollectionView OemParameters { get; }
    }
}
