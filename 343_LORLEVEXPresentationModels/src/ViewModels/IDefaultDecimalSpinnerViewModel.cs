/*
 * Spinner view-model holding an integer value with settable minimum and maximum, validation rules,
 * an enabled flag, and a ViewModelChanged event.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IDefaultDecimalSpinnerViewModel : IComponentViewModel
    {
        bool IsEnabled { get; set; }
        int Maximum { get; set; }
        int Minimum { get; set; }
        IEnumerable<IValidationRule> Rules { get; set; }
        int Value { get; set; }

        event EventHandler<EventArgs> ViewModelChanged;
    }
}
