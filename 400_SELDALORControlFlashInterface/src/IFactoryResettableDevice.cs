using System;

namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// A device whose firmware can be reset to the factory kit it shipped with.
    /// </summary>
    public interface IFactoryResettableDevice : IFlashableDevice
    {
        /// <summary>
        /// The lowest firmware revision of the device that supports a reset.
        /// </summary>
        Version MinimumResetFirmwareVersion { get; }

        /// <summary>
        /// Folder of the reset firmware kits.
        /// </summary>
        string GetResetFirmwareFolderPath();

        /// <summary>
        /// Called when a flash ends, successful or not; the device drops what it prepared for it.
        /// </summary>
        void OnResetFlashingOperationDone();
    }
}
