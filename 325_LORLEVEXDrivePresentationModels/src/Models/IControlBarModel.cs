using LORLEVEX.Model.StdDrive.ControlIo;
using System.ComponentModel;

namespace LORLEVEX.DrivePresentationModels.Models
{
    /// <summary>
    /// Presentation contract for a drive control bar; changes are raised through
    /// INotifyPropertyChanged.
    /// </summary>
    public interface IControlBarModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets a value indicating whether this <see cref="T:LORLEVEX.DrivePresentationModels.Models.IControlBarModel"/> is online.
        /// </summary>
        /// <value><c>true</c> if is online; otherwise, <c>false</c>.</value>
        bool IsOnline { get; }

        /// <summary>
        /// Gets the control bar button text.
        /// </summary>
        string ControlBarButtonText { get; }

        /// <summary>
        /// Gets the control bar.
        /// </summary>
        /// <value>The control bar.</value>
        IStdDriveControlBarValue ControlBar { get; }
    }
}
