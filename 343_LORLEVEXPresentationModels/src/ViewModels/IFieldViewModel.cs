/*
 * Combines the field model with change notification, data error reporting, dirty tracking and
 * focus support, and adds a settable IsFocused flag.
 */
using System;
using System.ComponentModel;

using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IFieldViewModel : IFieldModel, INotifyPropertyChanged, INotifyDataErrorInfo, IDirtyState, IComponentViewModel, ISetFocus
    {
        Boolean IsFocused { get; set; }
    }
}
