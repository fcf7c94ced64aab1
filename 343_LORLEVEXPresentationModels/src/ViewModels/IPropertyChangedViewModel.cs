/*
 * Adds a single ViewModelChanged event to the component view model contract.
 */
using System;

using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public interface IPropertyChangedViewModel : IComponentViewModel
    {
        event EventHandler<EventArgs> ViewModelChanged;
    }
}
