using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

using SELDALOR.ShellInterop;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;

namespace SELDALOR.CommsUtility
{
    /// <summary>
    /// The CCWCommsUtility class provides enables the users to communicate with the controller using
    /// RSLinx Enterprise Communication Services.
    /// Common API calls include browsing for the device, communicating with the device, and 
    /// closing the device when connection couldn't be made.
    /// </summary>
    public sealed class CCWCommsUtility : IDisposable
    {
        /// <summary>
        /// Used to bring the tool's main window back to the front after the RSLinx browse dialog
        /// closes.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        static extern void SwitchToThisWindow(IntPtr hWnd, bool turnOn);
        
        /// <summary>
        /// Shared by every open call on this instance and replaced each time a browser is found; the
        /// connection it held is closed first.
        /// </summary>
        private CommConnection commDriverUcmm;

        #region Public APIs

        /// <summary>
        /// Method to get RSLinx Browser
        /// </summary>
        /// <returns>RSLinx browser object</returns>
        private CommBrowser GetRSLinxBrowser()
        {
            // Only the browser that matches the edition chosen in preferences is used; a browser
            // of the other edition is skipped even when it is installed.
            ReadOnlyCollection<CommBrowser> commBrowserList = CommBrowser.GetBrowserList();
            RSLinxEdition edition = PreferencesRSLinxEdition.GetCurrentRSLinxEdition();
            foreach (CommBrowser browser in commBrowserList)
            {
                // Matching is done on the browser's ToString text, so a change to the type name
                // makes this method return null and the browse calls throw.
                if (browser.ToString() == "LORLEVEX.Comm.RSLinxEnterprise.RSLECommBrowser" && edition == RSLinxEdition.Enterprise)
                {
                    // Side effect: the connection used by OpenUcmmconnection is created here, so
                    // this method must run before that connection is used.
                    CloseUcmmconnection();
                    commDriverUcmm = browser.CreateComm();
                    return browser;
                }

                if (browser.ToString() == "LORLEVEX.Comm.RSLinx.RSLinxCommBrowser" && edition == RSLinxEdition.RSLC)
                {
                    CloseUcmmconnection();
                    commDriverUcmm = browser.CreateComm();
                    return browser;
                }
            }

            // No matching browser: the connection field keeps its earlier value, which may be
            // null.
            return null;
        }

        /// <summary>
        /// Method to open RSLinx browser window
        /// </summary>
        /// <returns></returns>
        public string BrowseForDevice()
        {
            // Also replaces the shared connection field, dropping any connection created earlier
            // without disposing it.
            CommBrowser browser = GetRSLinxBrowser();
            if (browser == null)
            {
                throw new NullReferenceException("Unable to find RSLinx Browser");
            }

            string descriptor = null;
            // The returned dictionary is never null, so the browse dialog always opens when a
            // browser is found.
            var tmpDependencyList = GetCatalogDependencyList() as Dictionary<string, BrowserItemDependency>;
            if (tmpDependencyList != null)
            {
                Response<string> browseResult = browser.Browse(MainWindowWrapper.GetMainWindow(), tmpDependencyList);

                // The dialog is modal on the main window; this brings the main window to the front
                // again once the dialog returns.
                SwitchToThisWindow((IntPtr)Utility.MainWindowHandle(), true);

                if (browseResult != null)
                {
                    if (browseResult.Data != null)
                    {
                        // Null is returned when the user cancels or the browser gives no data.
                        descriptor = browseResult.Data.ToString();
                    }
                }
            }
            return descriptor;
        }
        /// <summary>
        /// Gives every controller product ID the same dependency object, so each device selection
        /// runs the lock and owner check. Duplicate unique keys would make Add throw.
        /// </summary>
        public Dictionary<string, BrowserItemDependency> GetCatalogDependencyList()
        {
            var tmpDependencyList = new Dictionary<string, BrowserItemDependency>();
            var iec61131Dependency = new CCWBrowserItemDependency();
            foreach (CIPProductID pid in SuperTDB.ControllerProductIDs)
            {
                tmpDependencyList.Add(pid.UniqueKey, iec61131Dependency);
            }
            return tmpDependencyList;
        }

        /// <summary>
        /// Same flow as BrowseForDevice, but the caller supplies the product filter; a null
        /// dictionary skips the dialog and returns null.
        /// </summary>
        public string BrowseForDeviceNetModule(Dictionary<string, BrowserItemDependency> tmpDependencyList)
        {
            CommBrowser browser = GetRSLinxBrowser();
            if (browser == null)
            {
                throw new NullReferenceException("Unable to find RSLinx Browser");
            }

            string descriptor = null;
            if (tmpDependencyList != null)
            {
                Response<string> browseResult = browser.Browse(MainWindowWrapper.GetMainWindow(), tmpDependencyList);

                SwitchToThisWindow((IntPtr)Utility.MainWindowHandle(), true);

                if (browseResult != null)
                {
                    if (browseResult.Data != null)
                    {
                        descriptor = browseResult.Data.ToString();
                    }
                }
            }
            return descriptor;
        }

        /// <summary>
        /// Method to open UCMM communication connection to the device
        /// </summary>
        /// <param name="cipPath">cipPath parameter</param>
        /// <returns>Returns the communication status + ucmm driver</returns>
        public CommConnection OpenUcmmconnection(string cipPath)
        {
            // Called only for its side effect of creating a new connection. If no browser matches,
            // the field stays null or holds an older connection, and the Open call below uses
            // that.
            GetRSLinxBrowser();

            CommConnection connectionObject = null;
            // On failure the connection is not disposed here; null is returned and the caller
            // cannot reach it.
            Result connectionStatus = commDriverUcmm.Open(cipPath);
            if (connectionStatus.IsSuccess())
            {
                connectionObject = commDriverUcmm;
            }
             
            return connectionObject;
        }

        /// <summary>
        /// Method to close UCMM communication connection to the device
        /// </summary>
        public void CloseUcmmconnection()
        {
            commDriverUcmm?.Dispose();
        }

        /// <summary>
        /// Method to get IXL Target Name
        /// </summary>
        /// <returns>TargetName of the device in string format</returns>
        public static string GetIXLTargetName()
        {
            var ixl = new PipeClient.IXLClient();
            return ixl.QueryTargetCatalogID();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Implement IDisposable interface, exposed for CCWCommsUtility
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            //tell the GC that the Finalize process no longer needs to be run:
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Once set, Dispose does nothing more, so the connection is closed at most once through
        /// this path.
        /// </summary>
        private bool m_disposed;

        private void Dispose(bool bDisposing)
        {
            if (!m_disposed)
            {
                if (bDisposing)
                {
                    // Release unmanaged resource here.
                    CloseUcmmconnection();
                }
                }
            // Set from the argument, so a call with false would leave the object counted as not
            // disposed.
            m_disposed = bDisposing;
        }

        #endregion
    }
}
