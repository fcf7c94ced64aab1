/*
 * Contract for choosing dynamic peripheral selections on a primary port and a secondary port, each
 * with its own choice list and label. Validation rules and change notifications come from the
 * inherited interfaces.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities.WPF;
using System.ComponentModel;
using LORLEVEX.Utilities;
using LORLEVEX.PresentationModels.Models;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IDynamicPeripheralViewModel : IValidationRulesSource, IPropertyChangedViewModel, INotifyPropertyChanged
    {
        IDynamicPeripheralSelection PrimaryPortSelection { get; set; }

        IDynamicPeripheralSelection SecondaryPortSelection { get; set; }
        List<IRadioButtonDropdownSelection> PrimaryPortSelections { get; }
        List<IRadioButtonDropdownSelection> SecondaryPortSelections { get; }

        String PrimaryPortLabel { get; }

        String SecondaryPortLabel { get; }

        Boolean IsSecondaryDropdownSupported { get; }

        Boolean IsOnlineDatabaseMissing { get; }

        /// <summary>
        /// Whether the port type can be changed.
        /// </summary>
        Boolean CanPortChangeType { get; }

        /// <summary>
        /// One method serves both ports, and isPrimary says which port the candidate value is meant
        /// for.
        /// </summary>
        Boolean ConfirmAndValidate(IDynamicPeripheralSelection value, Boolean isPrimary);
    }
}
