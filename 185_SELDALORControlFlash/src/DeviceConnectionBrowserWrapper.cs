/*
 * Opens the device browser owned by the main window and passes the resulting connection response,
 * including cancel or failure results, to the supplied handler.
 */
using System;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using SELDALOR.CatalogPackage;


namespace SELDALOR.ControlFlash
{
    public class DeviceConnectionBrowserWrapper: IDeviceConnectionBrowserWrapper
    {
        public void OpenDeviceConnectionBrowser(Action<Response<CommConnection>> responseHandler)
        {
            DeviceBrowserUtil.BrowseAndGetDeviceDetails(MainWindowWrapper.GetMainWindow(), responseHandler);
        }
    }
}
