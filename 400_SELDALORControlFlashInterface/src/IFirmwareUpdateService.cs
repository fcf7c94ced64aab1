using System;
using System.Drawing;

namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// The firmware update service of the workbench (185's FirmwareUpdateService).
    /// </summary>
    public interface IFirmwareUpdateService
    {
        /// <summary>
        /// The wrapper the next window uses; a caller sets a device-specific one before it opens a
        /// window, and the service makes a plain one when none is set.
        /// </summary>
        IControlFlashWrapper ControlFlashWrapper { get; set; }

        /// <summary>
        /// Offers the firmware kits that fit the device at connectionPath (or at a path the user
        /// browses to, when empty) and flashes the one chosen.
        /// </summary>
        void OpenFirmwareUpdateWindow(string connectionPath, IFlashableDevice device, bool reloadDeviceAfterFlashingDone, Image deviceImage = null);

        /// <summary>
        /// Resets the device's firmware to its factory kit.
        /// </summary>
        void OpenFirmwareResetWindow(string connectionPath, IFactoryResettableDevice device, bool reloadDeviceAfterFlashingDone);

        /// <summary>
        /// Offers to update the device at connectionPath to a firmware that matches fwOsRevision
        /// and then download; cancelDownloadAction runs when the user gives up, restartDownloadAction
        /// once the update is done.
        /// </summary>
        void OpenUpdateAndDownloadWindow(string connectionPath, IFlashableDevice device, ushort fwOsRevision,
            Action cancelDownloadAction, Action<bool> restartDownloadAction);
    }
}
