using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    /// <summary>
    /// View model for the advanced ethernet page, exposing the controller address and its rules.
    /// </summary>
    public interface IAdvancedEthernetAddressViewModel : IDataPageLayoutViewModel, IPageLayoutViewModel, IDirtyState, IValidationState, ISetFocus, INotifyPropertyChanged
    {
        /// <summary>
        /// The event scopes.
        /// </summary>
        IEventScopes EventScopes
        {
            get;
        }

        /// <summary>
        /// The Control IP Address
        /// </summary>
        IPv4Address? ControllerIPAddress
        {
            // Nullable, so no address can be held.
            get; set;
        }

        /// <summary>
        /// Rules for the controller address, separate from the NAT view model's own rules.
        /// </summary>
        IEnumerable<IValidationRule> ControllerIPAddressRules { get; }

        /// <summary>
        /// Settable so a different NAT view model can be swapped in.
        /// </summary>
        IComponentViewModel NatAddressIPv4ViewModel
        {
            get; set;
        }

        /// <summary>
        /// Raised to signal that the view should refresh; it is separate from PropertyChanged.
        /// </summary>
        event EventHandler<EventArgs> ViewModelChanged;

        /// <summary>
        /// Gets a value indicating whether this instance is advanced ethernet address enabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is advanced ethernet address enabled; otherwise, <c>false</c>.
        /// </value>
        bool IsAdvancedEthernetAddressEnabled
        {
            // Read-only to the view.
            get;
        }

        /// <summary>
        /// Updates the dirty state.
        /// </summary>
        void UpdateDirtyState();
    }
}
