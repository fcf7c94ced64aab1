using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{ 
    /// <summary>
    /// Port peripheral selection. Secondary-port members apply only when IsSecondaryPortSupported
    /// is true.
    /// </summary>
    public interface IDynamicPeripheral : IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets the currently selected primary port value label <see cref="IDynamicPeripheralSelection"/>.
        /// </summary>
        IDynamicPeripheralSelection PrimaryPortSelection { get; set; }

        /// <summary>
        /// Gets or sets the currently selected secondary port value label <see cref="IDynamicPeripheralSelection"/>.
        /// </summary>
        IDynamicPeripheralSelection SecondaryPortSelection { get; set; }

        /// <summary>
        /// Gets the primary port value list <see cref="IDynamicPeripheralSelection"/>.
        /// </summary>
        List<IDynamicPeripheralSelection> PrimaryPortSelections { get; }

        /// <summary>
        /// Gets the secondary port value list <see cref="IDynamicPeripheralSelection"/>.
        /// </summary>
        List<IDynamicPeripheralSelection> SecondaryPortSelections { get; }

        /// <summary>
        /// Gets if secondary port is supported <see cref="bool"/>.
        /// </summary>
        bool IsSecondaryPortSupported { get; }

        /// <summary>
        /// Gets the primary port label <see cref="string"/>.
        /// </summary>
        string PrimaryPortLabel { get; }

        /// <summary>
        /// Gets the secondary port label <see cref="string"/>.
        /// </summary>
        string SecondaryPortLabel { get; }

        /// <summary>
        /// Gets if the device database is missing <see cref="bool"/>.
        /// </summary>
        bool IsOnlineDatabaseMissing { get; }

        /// <summary>
        /// Used in the UpdateToSourceObject method for writing to the module object.
        /// </summary>
        byte PortNumber { get; }

        /// <summary>
        /// Gets if the type of peripheral can be changed. If so, the view will refresh upon selection and confirmation.
        /// </summary>
        bool CanPortChangeType { get; }

        /// <summary>
        /// Attempts to write the selection to the module object and conditionally refreshes the view if the selected type can affect the other port.
        /// </summary>
        bool ConfirmAndValidate(IDynamicPeripheralSelection value, bool isPrimary);
    }
}
