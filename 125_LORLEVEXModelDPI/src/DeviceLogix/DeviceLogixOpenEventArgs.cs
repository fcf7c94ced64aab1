namespace LORLEVEX.Model.DPI.DeviceLogix
{
    using System;
    using JetBrains.Annotations;

    /// <summary>
    /// Contains information about the open state change of the device logix editor.
    /// </summary>
    public class DeviceLogixOpenEventArgs : EventArgs
    {
        /// <summary>
        /// Gets a value indicating whether the editor was opened.
        /// </summary>
        [PublicAPI]
        public bool IsEditorOpen { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceLogixOpenEventArgs" /> class.
        /// </summary>
        /// <param name="isOpen">A value indicating whether the editor was opened.</param>
        public DeviceLogixOpenEventArgs(bool isOpen)
        {
            IsEditorOpen = isOpen;
        }
    }
}
