using System;

namespace LORLEVEX.Utilities.DeviceLogix
{
    /// <summary>
    /// Contains opened option of Device Logix UDF editor
    /// </summary>
    public class DlxOpenEventArgs : EventArgs
    {
        /// <summary>
        /// True - Editor is open
        /// </summary>
        public bool IsEditorOpen { get; private set; }

        /// <summary>
        /// DlxOpenEventArgs constructor
        /// </summary>
        /// <param name="isOpen"></param>
        public DlxOpenEventArgs(bool isOpen)
        {
            // Set once here; the private setter keeps handlers from changing the state they were
            // told about.
            IsEditorOpen = isOpen;
        }
    }
}
