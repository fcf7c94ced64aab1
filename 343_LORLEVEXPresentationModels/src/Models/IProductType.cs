using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Device type variation. The selection is a value from DeviceTypeVariations and is written
    /// through ConfirmAndValidate.
    /// </summary>
    public interface IProductType : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the device type.
        /// </summary>
        string DeviceType { get; }

        /// <summary>
        /// Gets or sets the selected device type variation.
        /// </summary>
        ushort SelectedDeviceTypeVariation { get; set; }

        /// <summary>
        /// Gets the available device type variations.
        /// </summary>
        ICollection<Datum<ushort>> DeviceTypeVariations { get; }

        /// <summary>
        /// Gets if the device type is enabled.
        /// </summary>
        bool IsDeviceTypeEnabled { get; }

        /// <summary>
        /// Attempts to write the selection to the module object and displays a notification if it fails.
        /// </summary>
        bool ConfirmAndValidate(ushort value);
    }
}
