/*
 * Contract for picking an index from a settable collection of available indices, with a flag for
 * whether the picker is enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IIndexedAddressViewModel : IDataComponentViewModel, INotifyPropertyChanged
    {
        Int32 SelectedIndex { get; set; }

        ICollection<Int32> AvailableIndices { get; set; }

        Boolean IsIndexedAddressEnabled { get; }
    }
}
