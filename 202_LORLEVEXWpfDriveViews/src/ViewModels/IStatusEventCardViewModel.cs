namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using System.Windows.Input;

    /// <summary>
    /// Provides interface for Status Event Card
    /// </summary>
    public interface IStatusEventCardViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the status message when the event type is a healthstatus or inhibit status
        /// </summary>
        string Status { get; }

        /// <summary>
        /// Gets the status message when the event type is a arm trip or Fault trip
        /// </summary>
        string TripInstance { get; }

        /// <summary>
        /// Gets the status event type
        /// </summary>
        string StatusEventType { get; }
      
        /// <summary>
        /// Gets the clear queue command
        /// </summary>
        ICommand ClearQueue { get; }

        /// <summary>
        /// Gets the clear status command
        /// </summary>
        ICommand ClearStatus { get; }

        /// <summary>
        /// Gets a value indicating whether the clear queue button should be visible
        /// </summary>
        bool IsClearQueueVisible { get; }

        /// <summary>
        /// Gets a value indicating whether the clear status button should be visible
        /// </summary>
        bool IsClearStatusVisible { get; }

        /// <summary>
        /// Gets a value indicating whether the datagrid of parameter event datagrids should be visible
        /// </summary>
        bool IsDatagridVisible { get; }

        /// <summary>
        /// Gets a value indicating whether there are queue items to diplay
        /// </summary>
        bool IsNoQueueItemsMessageVisible { get; }

        /// <summary>
        /// Gets a value indicating whether the status box should be visible or not. 
        /// While the value has been qualified as "status", it should not to be displayed 
        /// unless the value is unsolicited or polled.
        /// </summary>
        bool IsStatusTextVisible { get; }

        /// <summary>
        /// Gets a value indicating whether the status box should be visible or not. 
        /// It shouldn't be displayed unless the value is other 
        /// than "NO ARM TRIP(S)" or "NO FAULT TRIP(S)"
        /// </summary>
        bool IsTripInstanceTextVisible { get; }
    }
}
