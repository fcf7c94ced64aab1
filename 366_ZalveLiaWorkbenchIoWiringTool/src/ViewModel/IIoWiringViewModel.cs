namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    using System;
    using System.ComponentModel;
    using System.Windows.Input;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Network;
    using ZalveLia.Acf.Fieldbus.Monitor;
    using ZalveLia.Workbench.Aam.DebugVariableControl;
    using ZalveLia.Workbench.Core;
    
    /// <summary>
    /// View model interface of a set of executed commands.
    /// </summary>
    public interface IIoWiringViewModel : IDisposable
    {
        /// <summary>
        /// Gets the commands manager.
        /// </summary>
        /// <value>
        /// Commands manager.
        /// </value>
        CommandsManager CommandsManager { get; }
        
        /// <summary>
        /// Gets command to execute on double click on a variable cell.
        /// </summary>
        /// <value>
        /// The select variable.
        /// </value>
        ICommand SelectVariableCommand { get; }

        /// <summary>
        /// Gets commands to update variables online value with the selected device channels physical values.
        /// </summary>
        /// <value>
        /// The update variables online value commands.
        /// </value>
        ICommand SetOnlineVariableCommand { get; }
        
        /// <summary>
        /// Gets or sets the last selected device.
        /// </summary>
        /// <value>
        /// The last selected device.
        /// </value>
        IDeviceNodeViewModel LastSelectedDevice { get; set; }

        /// <summary>
        /// Gets an instance of the resource using this instance of the I/O Wiring view.
        /// </summary>
        /// <value>
        /// Resource instance.
        /// </value>
        IAcfResource Resource { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is dirty (unsaved modification exist).
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is dirty; otherwise, <c>false</c>.
        /// </value>
        bool IsDirty { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is running.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is running; otherwise, <c>false</c>.
        /// </value>
        bool IsRunning { get; }

        /// <summary>
        /// Gets the top level devices, all aggregated in a collection view for easy sorting and navigating.
        /// </summary>
        /// <value>
        /// Top level devices view.
        /// </value>
        ICollectionView DevicesView { get; }

        /// <summary>
        /// Gets or sets a global offset that moves the top level devices order.
        /// When slots are added or removed all top level devices order are already offset by a value of 1.
        /// This property allows a new additional offset where changes to this additional offset don't require to measure the offset of 
        /// all toplevel devices.
        /// </summary>
        /// <value>
        /// The slots order offset value.
        /// </value>
        int SlotsOrderOffset { get; set; }

        /// <summary>
        /// Occurs on online changed (when device stop or start).
        /// </summary>
        event EventHandler OnlineStatusChanged;

        /// <summary>
        /// Gets the device instance having the given order.
        /// </summary>
        /// <param name="order">Order index of the device to look for.</param>
        /// <param name="parentOrder">Order index of the parent device of the device to look for (optional).</param>
        /// <returns>A device view model instance or null if none found.</returns>
        IDeviceNodeViewModel GetDevice(int order, int parentOrder = -1);

        /// <summary>
        /// Adds a device to root or one of its children.
        /// </summary>
        /// <param name="deviceInfo">Info of the device (placeholder).</param>
        /// <param name="order">Position (a slot) where to insert the new device.</param>
        /// <param name="alias">Alias of the device to add.</param>
        /// <param name="comment">Comment of the device to add.</param>
        void AddDevice(IAcfIoDeviceInfo deviceInfo, int order, string alias, string comment);

        /// <summary>
        /// Gets the first order index available in the device collection.
        /// If no holes in orders the next available order is appended at the end of the known order index.
        /// </summary>
        /// <returns>
        /// The first order index available.
        /// </returns>
        int GetFirstAvailableOrder();

        /// <summary>
        /// Check if an order is already used.
        /// </summary>
        /// <param name="order">The order.</param>
        /// <returns>
        /// Returns true if an order is already used.
        /// </returns>
        bool OrderIsUsed(int order);

        /// <summary>
        /// Updates the selection.
        /// </summary>
        /// <param name="selection">Instance selected.</param>
        void UpdateSelection(object selection);

        /// <summary>
        /// Gets the debug variable control.
        /// </summary>
        /// <returns>Instance of the debug variable control.</returns>
        IWbDebugVariableControl GetWbDebugVariableControl();

        /// <summary>
        /// Gets the subscription.
        /// </summary>
        /// <param name="channelViewModel">The channel view model.</param>
        /// <returns>
        /// The subscription.
        /// </returns>
        IAcfMonitoringSubscription GetSubscription(IChannelViewModel channelViewModel);

        /// <summary>Sets the device order.</summary>
        /// <param name="device">Device.</param>
        /// <param name="order">Order.</param>
        void SetDeviceOrder(IDeviceNodeViewModel device, int order);

        /// <summary>Gets the selectable.</summary>
        /// <param name="name">Name of selectable.</param>
        /// <returns>Seletable or null.</returns>
        ISelectable GetSelectable(string name);

        /// <summary>Force selection.</summary>
        /// <param name="selectable">Selectable.</param>
        void ForceSelection(ISelectable selectable);
    }
}
