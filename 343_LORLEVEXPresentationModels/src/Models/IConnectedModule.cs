using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.Utilities;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Connected-module selector. SelectedConnectedModule is expected to be one of
    /// ConnectedModuleOptions.
    /// </summary>
    public interface IConnectedModule : INotifyPropertyChanged
    {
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
