using System;
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;

namespace LORLEVEX.PresentationModels.ViewModels
{
    /// <summary>
    /// Connected-module view model. FrameworkModalEventScope ties its events to one modal scope.
    /// </summary>
    public interface IConnectedModuleViewModel : INotifyPropertyChanged, IDirtyState, IComponentViewModel
    {
        Guid FrameworkModalEventScope { get; set; }
        /// <summary>
        /// Gets or sets the selected connected module
        /// </summary>
        Datum<int> SelectedConnectedModule { get; set; }

        /// <summary>
        /// Gets the connected module options
        /// </summary>
        ICollection<Datum<int>> ConnectedModuleOptions { get; }

        /// <summary>
        /// Gets the IsConnectedModuleEnabled bool
        /// </summary>
        bool IsConnectedModuleEnabled { get; }
    }
}
