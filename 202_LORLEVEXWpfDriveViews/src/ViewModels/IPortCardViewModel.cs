namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using System.Windows.Controls;

    /// <summary>
    /// Provides interface for cards to be used in port sectioned datagrids
    /// </summary>
    public interface IPortCardViewModel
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
        /// Gets the port card content
        /// </summary>
        UserControl PortContent { get; }

    }
}
