namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    using System;
    using System.ComponentModel;
    using ZalveLia.Acf.Control;
    
    /// <summary>
    /// View model interface of a device channel.
    /// </summary>
    public interface IChannelViewModel : ISelectable, IDeviceNodeComponent, IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the name of the channel.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; }

        /// <summary>Return the directvariable, if present.</summary>
        IAcfPartialDirectVariable DirectVariable { get; }
        
        /// <summary>
        /// Gets an instance of the IO wiring view containing the current channel.
        /// </summary>
        /// <value>
        /// IO wiring view instance.
        /// </value>
        IIoWiringViewModel IoWiringInstance { get; }

        /// <summary>Get the wired variable.</summary>
        /// <value>Wired variable on this channel or null if no wired.</value>
        IAcfVariable WiredVariable { get; set; }

        /// <summary>Gets the position/order of this channel into its node.
        /// The order inside a node starts at 1.</summary>
        /// <remarks>
        /// <para>When the order number is 0, the channel is not wired.</para>
        /// </remarks>
        int Order { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this channel is locked.
        /// </summary>
        /// <value>
        /// <c>true if locked; otherwise, false.</c>
        /// </value>
        /// <remarks>
        /// <para>If a channel is locked, variable wiring is disable.</para></remarks>
        bool IsLocked { get; set; }

        /// <summary>
        /// Gets or sets the logical value to apply to the channel on the fieldbus service server.
        /// </summary>
        /// <value>
        /// The logical value.
        /// </value>
        IAcfValue LogicalValue { get; set; }

        /// <summary>
        /// Gets the physical value applied to the channel on the fieldbus service server (Received from the fieldbus network by the server).
        /// </summary>
        /// <value>
        /// The physical value.
        /// </value>
        IAcfValue PhysicalValue { get; set; }
        
        /// <summary>Unwire the variable wired on this channel.</summary>
        void UnwireVariable();

        /// <summary>Wire the given variable to this channel.</summary>
        /// <param name="variable">Variable to wire.</param>
        void WireVariable(IAcfVariable variable);
    }
}
