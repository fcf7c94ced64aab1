/*
 * Wraps the communication library to find a matching browser, show the device browse dialog, and
 * query a device over one connection held in commDriverUcmm_. GetRSLinxBrowser picks the classic
 * or Enterprise browser from the online session manager and replaces the held connection with a
 * new one created by that browser. OpenUcmmconnection depends on that side effect to open a path.
 * The query methods send single-attribute CIP requests on the returned connection and turn
 * failures into a numeric code through ProcessResultInfo. Disposing the instance closes the held
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using TORLELIX.Logger;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using System.Runtime.InteropServices;
using System.Windows.Threading;

namespace TORLELIX.Communication
{
    public sealed class CommsUtility : IDisposable
    {
        /// <summary>
        /// Called after the browse dialog returns, to give focus back to the main window.
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        private static extern void SwitchToThisWindow(IntPtr hWnd, bool turnOn);
        /// <summary>
        /// The class, instance and attribute codes are combined into the request path by
        /// CipMessage.CreateIoi in SendUcmmMessage.
        /// </summary>
        private const uint IdentityClassCode = 0x01;
        private const uint AuthenticationObjClassCode = 0x89;
        private const uint InstanceNumber = 0x01;

        private const byte GetAttributeSingleService = 0x0E;

        /// <summary>
        /// A revision reply is accepted only when it holds exactly this many bytes.
        /// </summary>
        private const uint RevisionBytesCount = 2;

        /// <summary>
        /// A state byte equal to this value counts as protected; any other value is reported as not
        /// protected.
        /// </summary>
        private const byte ProtectedState = 0x01;

        private static BELMEMEXLogger logger_;

        /// <summary>
        /// The single connection this instance owns: it is replaced each time GetRSLinxBrowser
        /// finds a matching browser and is closed on dispose.
        /// </summary>
        private CommConnection commDriverUcmm_;

        private bool disposed_;

        /// <summary>
        /// Gets the logger.
        /// </summary>
        /// <value>
        /// The logger.
        /// </value>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static BELMEMEXLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = BELMEMEXLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        private bool IsRsLinxEnterprise
        {
            get
            {
                // Defaults to true, so the Enterprise browser is chosen when no online session
                // manager is registered.
                bool isEnterprise = true;
                var manager = GsrServicesProvider.Instance.GetServiceProvider(typeof(IOnlineSessionManager))
                        as IOnlineSessionManager;

                if (manager != null)
                {
                    isEnterprise = manager.IsRsLinxEnterprise();
                }

                return isEnterprise;
            }
        }

        /// <summary>
        /// Gets the RSLink Browser object and CommDriver.
        /// </summary>
        /// <returns>CommBrowser</returns>
        private CommBrowser GetRSLinxBrowser()
        {
            var commBrowserList = CommBrowser.GetBrowserList();

            const string ENT_COMMBROWSER_CLASSNAME = "LORLEVEX.Comm.RSLinxEnterprise.RSLECommBrowser";
            const string COMMBROWSER_CLASSNAME = "LORLEVEX.Comm.RSLinx.RSLinxCommBrowser";

            foreach (CommBrowser commBrowser in commBrowserList)
            {
                // Browsers are matched by the exact, case-sensitive text that ToString returns.
                if (String.Equals(commBrowser.ToString(), ENT_COMMBROWSER_CLASSNAME, StringComparison.Ordinal))
                {
                    if (IsRsLinxEnterprise)
                    {
                        // Closes any earlier connection before replacing it, so that repeated
                        // calls do not leave the old one open.
                        CloseUcmmconnection();
                        commDriverUcmm_ = commBrowser.CreateComm();                        
                        return commBrowser;
                    }
                    else
                    {
                        // Skips the Enterprise browser when the classic one is wanted, and keeps
                        // looking.
                        continue;
                    }
                }
                else if (String.Equals(commBrowser.ToString(), COMMBROWSER_CLASSNAME, StringComparison.Ordinal))
                {
                    if (!IsRsLinxEnterprise)
                    {
                        CloseUcmmconnection();
                        commDriverUcmm_ = commBrowser.CreateComm();
                        return commBrowser;
                    }
                }
            }

            // Reached when no browser matches, in which case the held connection is left
            // unchanged.
            return null;
        }

        /// <summary>
        /// GUI brower of device
        /// </summary>
        /// <returns></returns>
        public string BrowseForDevice()
        {
            CommBrowser commBrowser = GetRSLinxBrowser();
            if (commBrowser == null)
            {
                throw new NullReferenceException("Unable to find RSLinx Browser");
            }

            string browserKeyPath = null;

            // A null list means no profile manager is available; the dialog is then skipped and
            // the method returns null.
            var tmpDependencyList = GetCatalogDependencyList();

            if (tmpDependencyList != null)
            {
                // Invoke runs the lambda synchronously on the UI thread, so browserKeyPath has
                // been set before the return below.
                UIDispatcher.Invoke(() =>
                {
                    var resp = commBrowser.Browse(MainWindowWrapper.GetMainWindow(), tmpDependencyList);

                    // Accuire and divert the focus to the main window. 
                    SwitchToThisWindow((IntPtr)ShellUtils.MainWindowHandle(), true);

                    if (resp != null)
                    {
                        if (resp.Data != null)
                        {
                            browserKeyPath = resp.Data;
                        }
                    }
                });

            }

            // Null when the dialog gives no response or a response without data.
            return browserKeyPath;
        }


        /// <summary>
        /// Gets the UI dispatcher instance
        /// </summary>
        /// <value>
        /// </value>
        public static Dispatcher UIDispatcher
        {
            get
            {
                // Null when no dispatcher is registered with the services provider.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(Dispatcher)) as Dispatcher;
            }
        }
        

        /// <summary>
        /// Gets the profile mgr.
        /// </summary>
        /// <value>
        /// The profile mgr.
        /// </value>
        public static IDeviceProfileManager ProfileMgr
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceProfileManager))
                        as
                        IDeviceProfileManager;
            }
        }

        /// <summary>
        /// Gets the dependency keys of all supported devices. Returns null if the profile manager is not available.
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, BrowserItemDependency> GetCatalogDependencyList()
        {
            // ProfileMgr looks the service up again on each access.
            if (ProfileMgr == null)
            {
                return null;
            }

            List<DeviceUniqueKey> deviceKeys = ProfileMgr.GetSupportedDevices();
            List<string> dependencyKeys = new List<string>();

            foreach (var deviceKey in deviceKeys)
            {
                // The dependency keys of all supported catalog IDs are collected into one flat
                // list.
                dependencyKeys.AddRange(ProfileMgr.GetDependencyKeys(deviceKey.CatalogID));
            }

            // One dependency instance is shared as the value for every key.
            BELMEMEXBrowserItemDependency dependencyInstance = new BELMEMEXBrowserItemDependency();
            // Duplicate keys across devices make ToDictionary throw an ArgumentException.
            return (dependencyKeys.ToDictionary(dependencyKey => dependencyKey, dependencyKey => (BrowserItemDependency)dependencyInstance));



        }

        public CommConnection OpenUcmmconnection(string cipPath)
        {
            // Called only for its side effect of setting commDriverUcmm_; the returned browser is
            // not used.
            GetRSLinxBrowser();

            // On success the held connection itself is returned, so callers share the object that
            // CloseUcmmconnection later disposes.
            Result result = commDriverUcmm_.Open(cipPath);

            if (result.IsSuccess())
            {
                return commDriverUcmm_;
            }

            return null;
        }

        public void CloseUcmmconnection()
        {
            if (commDriverUcmm_ != null)
            {
                commDriverUcmm_.Dispose();
            }
        }

        /// <summary>
        /// get RevisionValue
        /// </summary>
        /// <param name="commDriver"></param>
        /// <param name="revision"></param>
        /// <returns></returns>
        public int GetUcmmRevisionValue(CommConnection commDriver, out uint revision)
        {
            // Stays 0 when the driver is null or not active, so a 0 result can come with a
            // revision of 0.
            int processedResult = 0;
            revision = 0;

            if ((commDriver != null) &&
                 (commDriver.Status == StatusConnection.Active))
            {
                OnlineResponseMessage response = SendUcmmMessage(commDriver, GetAttributeSingleService, IdentityClassCode, InstanceNumber, (uint)IdentityConsts.Revision);
                if ((response != null) &&
                     response.Result.IsSuccess() &&
                     (response.Data != null) &&
                     (response.Data.Length == RevisionBytesCount))
                {
                    // Only the first byte is kept; for example, data {7, 2} gives a revision of 7.
                    revision = (byte)response.Data[0];
                }
                else
                {
                    // Covers a null response, a failed result, and missing data or data of the
                    // wrong length.
                    processedResult = (int)ProcessResultInfo(response);
                }
            }

            return processedResult;
        }

        /// <summary>
        /// GetUcmmProtectionState
        /// </summary>
        /// <param name="commDriver"></param>
        /// <param name="isProtected"></param>
        /// <returns></returns>
        public int GetUcmmProtectionState(CommConnection commDriver, out bool isProtected)
        {
            // As with the revision query, an inactive driver returns 0 with isProtected still
            // false.
            int processedResult = 0;
            isProtected = false;

            if ((commDriver != null) &&
                 (commDriver.Status == StatusConnection.Active))
            {
                OnlineResponseMessage response = SendUcmmMessage(commDriver, GetAttributeSingleService, AuthenticationObjClassCode, InstanceNumber, (uint)AuthenticationConsts.State);
                if ((response != null) &&
                     response.Result.IsSuccess() &&
                     (response.Data != null))
                {
                    // Only the first byte of the reply is read, and no length check is made beyond
                    // the null test.
                    uint state = (byte)response.Data[0];
                    isProtected = state == ProtectedState;
                }
                else
                {
                    processedResult = (int)ProcessResultInfo(response);
                }
            }

            return processedResult;
        }

        public OnlineResponseMessage SendUcmmMessage(CommConnection commDriver, byte serviceCode, uint classCode,
                                                            uint instanceNum, uint attributeID)
        {
            OnlineResponseMessage response = new OnlineResponseMessage();
            // Expects a non-null commDriver; the public query methods check for null before
            // calling.
            if (commDriver.Status == StatusConnection.Active)
            {
                try
                {
                    CipMessage message = new CipMessage();
                    message.ServiceNumber = serviceCode;
                    message.IOI = CipMessage.CreateIoi(classCode, instanceNum, attributeID, true);
                    // The timeout value is passed to the message as it stands.
                    message.Timeout = 300;

                    // Any exception raised while building or sending the message is logged, and
                    // null is returned.
                    return commDriver.SendSynchronous(message);
                }
                catch (Exception ex)
                {
                    // Log the exceptions
                    Logger.DebugFormat("SendMessage exception {0}", ex.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// returns Error Number.
        /// </summary>
        /// <param name="response">OnlineResponseMessage</param>
        /// <returns>uint returns error number , highest number is 255 which is invalid </returns>
        private uint ProcessResultInfo(OnlineResponseMessage response)
        {
            //  Process the results
            const uint ErrorNumber = 0xff;
            // 0xff is the code for a null response or an unrecognized result type.
            uint generalStatus = ErrorNumber;

            if (response == null)
            {
                return generalStatus;
            }

            // CIP
            if (response.Result as CipResult != null)
            {
                // Each result type keeps its code in a different property, so the result is tested
                // against each known type in turn.
                CipResult cipResult = response.Result as CipResult;
                Logger.DebugFormat("SendMessage result {0}: {1}", cipResult.GeneralStatus, cipResult.Message);
                generalStatus = cipResult.GeneralStatus;
            }
            // RSLinx Enterprise
            else if (response.Result as LORLEVEX.Comm.RSLinxEnterprise.RSLEResult != null)
            {
                LORLEVEX.Comm.RSLinxEnterprise.RSLEResult cipResult = response.Result as LORLEVEX.Comm.RSLinxEnterprise.RSLEResult;
                Logger.DebugFormat("SendMessage result {0}: {1}", cipResult.ErrorCode, cipResult.Message);
                generalStatus = cipResult.ErrorCode;
            }
            // RSLinx
            else if (response.Result as LORLEVEX.Comm.RSLinx.RSLinxResult != null)
            {
                LORLEVEX.Comm.RSLinx.RSLinxResult rsLinxResult = response.Result as LORLEVEX.Comm.RSLinx.RSLinxResult;
                Logger.DebugFormat("SendMessage result {0}: {1}", rsLinxResult.ErrorCode, rsLinxResult.Message);
                generalStatus = rsLinxResult.ErrorCode;
            }
            else
            {
                // An unrecognized result type is only logged and keeps the 0xff code.
                Logger.DebugFormat("SendMessage failed, ResultInfo: {0}", response.Result.ToString());
            }

            return generalStatus;
        }

        #region IDisposable Members

        void IDisposable.Dispose()
        {
            // Suppressing finalization is harmless because the class declares no finalizer.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // The guard skips closing the connection again on a repeated explicit dispose.
            if (!disposed_)
            {
                if (disposing)
                {
                    CloseUcmmconnection();
                }
            }

            disposed_ = disposing;
        }

        #endregion IDisposable Members
    }
}
