namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// The messages of the firmware update windows (MessageBoxWrapper shows them over the main window).
    /// </summary>
    public interface IMessageBoxWrapper
    {
        void ShowError(string message, string caption);

        /// <summary>
        /// Tells that no firmware kit was found for the device beside the flash tool at the path given.
        /// </summary>
        void ShowNoAvailableFirmwareFiles(string controlFlashExecutablePath);
    }
}
