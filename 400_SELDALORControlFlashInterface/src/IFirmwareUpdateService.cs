using System;

namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// The firmware update service of the workbench (185's FirmwareUpdateService).
    /// </summary>
    public interface IFirmwareUpdateService
    {
        /// <summary>
        /// Offers to update the device at connectionPath to a firmware that matches fwOsRevision
        /// and then download; cancelDownloadAction runs when the user gives up, restartDownloadAction
        /// once the update is done.
        /// </summary>
        void OpenUpdateAndDownloadWindow(string connectionPath, IFlashableDevice device, ushort fwOsRevision,
            Action cancelDownloadAction, Action<bool> restartDownloadAction);
    }
}
