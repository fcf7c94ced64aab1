namespace LORLEVEX.Model.DSI.FileGroups
{
    using DpiGroups = LORLEVEX.Model.DPI.FileGroups;

    /// <summary>
    /// Common shape of a file or a group entry. Both are keyed by Instance within the list that
    /// contains them.
    /// </summary>
    public interface IDpiFileGroupItem
    {
        /// <summary>
        /// The name of the file item.
        /// Provided by the config file game and description from ADC Host Namespace 0x93.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Provided by the ADC Host.  This value is used as a part of
        /// the Path in the config file.
        /// </summary>
        ushort Instance { get; }

        /// <summary>
        /// The Descriptor describing the File Group.
        /// </summary>    
        DpiGroups.DpiFileGroupDescriptor Descriptor { get; }
        /// <summary>
        /// Which object this item belongs to.
        /// </summary>
        IDsiFileGroupsClass Manager { get; }
    }
}
