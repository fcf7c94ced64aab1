using System.Collections.Generic;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Indexed address. SelectedIndex is a non-null int despite the doc text, and its range depends
    /// on the network.
    /// </summary>
    public interface IIndexedAddress : IAddress
    {
        /// <summary>
        /// Gets or sets the index for an indexed address. Null when not a indexed address.
        /// </summary>
        int SelectedIndex { get; set; }

        /// <summary>
        /// Gets the indices available for selection. [0-3] for CIP-ENI or [1-30] for EtherNet/IP.
        /// </summary>
        ICollection<int> AvailableIndices { get; set; }

        /// <summary>
        /// Gets the IsIndexedAddressEnabled bool
        /// </summary>
        bool IsIndexedAddressEnabled { get; }
    }
}
