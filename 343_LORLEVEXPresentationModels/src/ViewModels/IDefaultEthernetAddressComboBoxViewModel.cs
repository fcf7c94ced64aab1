/*
 * Contract for a combo box of Ethernet types: a read-only list of choices, a settable selection
 * and an enabled flag.
 */
using System.Collections.Generic;
using System.ComponentModel;

using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;

using LORLEVEX.PresentationModels.Models;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IDefaultEthernetAddressComboBoxViewModel : IDataComponentViewModel, INotifyPropertyChanged
    {
        IReadOnlyCollection<Datum<EthernetType>> AvailableSelections { get; }

        /// <summary>
        /// Uses the same Datum of EthernetType as the entries in AvailableSelections, so a bound
        /// entry can be assigned directly.
        /// </summary>
        Datum<EthernetType> SelectedEthernetValue { get; set; }

        bool IsEthernetAddressComboBoxEnabled { get; }
    }
}
