namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// A device whose firmware the firmware update window can flash (controllers, panels).
    /// </summary>
    public interface IFlashableDevice
    {
        /// <summary>
        /// Tells whether the device may be flashed now; when not, errorMessage says why.
        /// </summary>
        bool ReadyForFlash(string connectionPath, out string errorMessage);

        /// <summary>
        /// Keeps the connection path the update was made through.
        /// </summary>
        void SetConnectionPath(string path);

        ushort VendorId { get; }

        ushort ProductCode { get; }

        ushort ProductType { get; }
    }
}
