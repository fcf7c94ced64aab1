using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System.Drawing.Imaging;
using System.Windows.Input;
using System.Windows.Media;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    /// <summary>
    /// This is the control bar button presentation: an object which links the underline model to the user-interface.
    /// </summary>
    public class ControlBarButtonViewModel : ILiveUpdates
    {
        /// <summary>
        /// For a separator, every text, image and mask is null or zero.
        /// </summary>
        public IStdDriveControlBarButtonInfo ButtonInfo { get; }
        /// <summary>
        /// Converted once at construction; a separator has a null image, so the conversion must
        /// accept null.
        /// </summary>
        public ImageSource ButtonImage { get; }
        public ICommand PressCommand { get; }
        public ICommand ReleaseCommand { get; }

        private IStdDriveControlBarValue m_controlBar;

        public ControlBarButtonViewModel(IStdDriveControlBarButtonInfo info, IStdDriveControlBarValue controlBar)
        {
            m_controlBar = controlBar;
            ButtonInfo = info;

            ButtonImage = info.ButtonImage.GetImageSource(ImageFormat.Png);
            // Press and release send ButtonInfo's own commands; a separator still gets the command
            // objects.
            PressCommand = new RelayCommand(o => m_controlBar.CommandPressed(ButtonInfo));
            ReleaseCommand = new RelayCommand(o => m_controlBar.CommandReleased(ButtonInfo));
        }

        // This is a static btton.  There are not yet any live updates.
        void ILiveUpdates.EnableUpdates()
        {
            // Nothing to do, because there are not yet Live Updates for control bar buttons.
        }

        // This is a static button, so it is not necessary to do anything here.
        void ILiveUpdates.DisableUpdates()
        {
            // Nothing to do; because the buttons do not have Live Updates.
        }
    }
}
