namespace ZalveLia.Workbench.IoWiringTool.ViewModel
{
    using ZalveLia.Acf.Control.Network;
    
    /// <summary>
    /// View model interface of a slot.
    /// </summary>
    public interface IDeviceInfoViewModel : ISelectable
    {
        /// <summary>
        /// Gets the acf I/O device informations.
        /// </summary>
        /// <value>
        /// The info.
        /// </value>
        IAcfIoDeviceInfo Info { get; }
        
        /// <summary>Tell if the device is a board (Base) or a board extension.</summary>
        bool IsBoard { get; }

        /// <summary>Maximum number of channel on the device.</summary>
        int NbMaxChannel { get; }

        /// <summary>Minimum number of channel on the device.</summary>
        int NbMinChannel { get; }
        
        /// <summary>
        /// Gets or sets the name of the slot.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        string Name { get; set; }

        /// <summary>
        /// Gets the type of the device information.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        string Type { get; }

        /// <summary>
        /// Gets the direction.
        /// </summary>
        /// <value>
        /// The direction.
        /// </value>
        string Direction { get; }

        /// <summary>
        /// Gets or sets the comment.
        /// </summary>
        /// <value>
        /// The comment.
        /// </value>
        string Comment { get; set; }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        string Description { get; }
    }
}
