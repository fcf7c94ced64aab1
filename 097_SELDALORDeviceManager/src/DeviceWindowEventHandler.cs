namespace SELDALOR.DeviceManager
{
    using Microsoft.VisualStudio.Shell.Interop;
    using LORLEVEX.Utilities;

    /// <summary>
    /// Lets the device window veto closing of its frame.
    /// </summary>
    public class DeviceWindowEventHandler : IVsWindowFrameNotify2
    {
        /// <summary>
        /// The device window
        /// </summary>
        private DeviceWindow m_deviceWindow;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceWindowEventHandler" /> class.
        /// </summary>
        /// <param name="window">The window.</param>
        public DeviceWindowEventHandler(DeviceWindow window)
        {
            this.m_deviceWindow = window;
        }

        /// <summary>
        /// Called when [close].
        /// </summary>
        /// <param name="pgrfSaveOptions">The PGRF save options.</param>
        /// <returns>An HRESULT code HRESULT_FROM_WIN32(ERROR_OPERATION_ABORTED) to restrict closing</returns>
        public int OnClose(ref uint pgrfSaveOptions)
        {
            // The window decides through its own close handler. Success allows the frame to close.
            Result result = this.m_deviceWindow.OnCloseEventHandler();

            if (result.IsSuccess())
            {
                return 0;
            }

            // This is HRESULT_FROM_WIN32(ERROR_OPERATION_ABORTED). Returning it cancels the close.
            return -2147221492;
        }
    }
}
