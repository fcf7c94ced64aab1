namespace LORLEVEX.WpfViews.WpfUtilities
{
    /// <summary>
    /// Response to notification from the system that the clipboard has changed.
    /// </summary>
    public interface IClipboardMonitor
    {
        /// <summary>
        /// Reads the text stored in the clipboard from a cut or copy operation and pushes the array of strings to the view model.
        /// </summary>
        void CheckClipboard();
    }
}
