namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using DrivePresentationModels.PresentationModels;
    using PresentationModels.ViewModels;
    using UDC.Utilities;

    /// <summary>
    /// Base Device Info View Model interface
    /// </summary>
    public interface IDeviceInfoViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        bool IsOnline { get; }

        /// <summary>
        /// The header selects which port's device information is shown.
        /// </summary>
        IPortSelectionHeaderViewModel PortSelectionHeaderViewModel { get; }
    }

    public interface IDeviceInfoDetailsViewModel
    {
        UDC.Utilities.WPF.NotifyTaskChanged<System.Collections.Generic.List<object>> TreeDetails { get; }
    }
}
