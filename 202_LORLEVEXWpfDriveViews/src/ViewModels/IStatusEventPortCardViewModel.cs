namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using PresentationModels.ViewModels;

    /// <summary>
    /// Provides Card for a port containing a list of StatusEvents
    /// </summary>
    public interface IStatusEventPortCardViewModel : IPropertyChangedViewModel, IComponentViewModel
    {
        /// <summary>
        /// Gets a string representation of the port name
        /// </summary>
        string PortName { get; }

        /// <summary>
        /// Gets the port number this item is associated with
        /// </summary>
        int PortNumber { get; }

        /// <summary>
        /// Gets the status events corrsesponding to this port
        /// </summary>
        ObservableCollection<IStatusEventCardViewModel> StatusEventCardViewModels { get; }

        /// <summary>
        /// Event to be fired when the system stops scrolling through the datagrids
        /// </summary>
        event EventHandler<EventArgs> ScrollbarStopped;
    }
}
