namespace LORLEVEX.WpfDriveViews.ViewModels
{
    /// <summary>
    /// IP Address Deivce Detail's Page
    /// </summary>
    public interface IAddressPageViewModel
    {
        /// <summary>
        /// Indicates if comm ports are present. If yes, then the ports are displayed in the UI.
        /// </summary>
        bool AreCommPortsPresent { get; }

        /// <summary>
        /// Gets the PortSelectionViewModel
        /// </summary>
        IPortSelectionHeaderViewModel PortSelectionHeaderViewModel { get; }
    }
}
