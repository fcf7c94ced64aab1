/*
 * Contract for an electronic keying dropdown whose options pair Int32 keys with display strings.
 * The Int32 selection uses the same type as those keys. Dirty tracking and change events come from
 * the inherited interfaces.
 */
using System;
using System.Collections.Generic;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Utilities.EventAggregator;

using LORLEVEX.PresentationModels.Models;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IElectronicKeyingViewModel : IDirtyState, IPropertyChangedViewModel
    {
        Int32 SelectedElectronicKeying { get; set; }

        ICollection<KeyValuePair<Int32, String>> ElectronicKeyingOptions { get; }

        Boolean IsElectronicKeyingEnabled { get; }
    }
}
