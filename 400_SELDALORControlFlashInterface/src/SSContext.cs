using System;
using System.Windows.Forms;

namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// Context of one firmware update: where its error dialogs go and who hears its progress.
    /// </summary>
    public class SSContext
    {
        /// <summary>
        /// Raised for each download step of the update.
        /// </summary>
        public event EventHandler<DownloadEventArgs> ProcessEvent;

        /// <summary>
        /// Handles the errors of the update.
        /// </summary>
        public ErrorModeHandler ErrorModeHandler { get; set; }

        /// <summary>
        /// True once the update was asked to stop.
        /// </summary>
        public bool IsCancelled { get; private set; }

        /// <summary>
        /// Asks the running update to stop.
        /// </summary>
        public void Cancel()
        {
            IsCancelled = true;
        }
    }

    /// <summary>
    /// Shows the errors of an update, parented to Control.
    /// </summary>
    public class ErrorModeHandler
    {
        public Control Control { get; set; }
    }
}
