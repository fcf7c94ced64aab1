/*
 * Contract for choosing a UInt16 device type variation from Datum entries, with an enabled flag,
 * plus dirty tracking and property notifications from the inherited interfaces.
 */
using System;
using System.Collections.Generic;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using System.ComponentModel;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IProductViewModel : IDirtyState, INotifyPropertyChanged, IComponentViewModel
    {
        UInt16 SelectedDeviceTypeVariation { get; set; }

        ICollection<Datum<UInt16>> DeviceTypeVariations { get; }

        Boolean IsDeviceTypeEnabled { get; }

        /// <summary>
        /// Confirms and validates a selected device type variation.
        /// </summary>
        Boolean ConfirmAndValidate(UInt16 value);
    }
}
