using System;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;

namespace SELDALOR.ControlFlash
{
    /// <summary>
    /// Lets the user pick the device to update (DeviceConnectionBrowserWrapper opens the device browser).
    /// </summary>
    public interface IDeviceConnectionBrowserWrapper
    {
        void OpenDeviceConnectionBrowser(Action<Response<CommConnection>> responseHandler);
    }
}
