/*
 * Declares what device info views bind to: whether the device is online, the port selection
 * header, and, for detail views, a list of detail objects wrapped in NotifyTaskChanged.
 */
namespace LORLEVEX.WpfDriveViews.ViewModels
{
    using DrivePresentationModels.PresentationModels;
    using PresentationModels.ViewModels;
    using LORLEVEX.Utilities;

    /// <summary>
    /// Base Device Info View Model interface
    /// </summary>
    public interface IDeviceInfoViewModel : System.ComponentModel.INotifyPropertyChanged
    {
        bool IsOnline { get; }

        IPortSelectionHeaderViewModel PortSelectionHeaderViewModel { get; }
    }

    public interface IDeviceInfoDetailsViewModel
    {
        LORLEVEX.Utilities.WPF.NotifyTaskChanged<System.Collections.Generic.List<object>> TreeDetails { get; }
    }
}
