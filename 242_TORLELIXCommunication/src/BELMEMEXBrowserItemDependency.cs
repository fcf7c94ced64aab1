/*
 * Supplies the browser dependency that is attached to each supported device key. It accepts every
 * selection. When asked for a selection message, it opens a connection to the selected path
 * through CommsUtility and reads the device revision. Only when the revision is above the
 * threshold does it also read the protection state and build a formatted status line with a lock
 * or info image. It reports false when no active connection is obtained or when the last query
 * made returns a nonzero code.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using TORLELIX.Logger;
using LORLEVEX.Comm;
using LORLEVEX.Comm.RSLinx;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ServicesProvider;
using TORLELIX.CommonDialog;
using TORLELIX.Vsx.Globalization;
using TORLELIX.ModelInterface;

namespace TORLELIX.Communication
{
    public sealed class BELMEMEXBrowserItemDependency : BrowserItemDependency
    {
        /// <summary>
        /// Firmware revision above which the protection state is queried.
        /// </summary>
        private const uint MinimumFirmwareVersion = 0x06;

        /// <summary>
        /// Created on first use by the Logger property and then shared by every instance of this
        /// class.
        /// </summary>
        private static BELMEMEXLogger logger_;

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
                // Resolves the logger for the declaring type on first access and keeps it for
                // later calls.
                if (logger_ == null)
                {
                    logger_ = BELMEMEXLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// Determines whether the selected device is accepted.
        /// </summary>
        /// <param name="deviceName">Device name</param>
        /// <param name="assignedName">Assigned name</param>
        /// <param name="selectionPath">Selection path</param>
        /// <returns>
        ///   Always <c>true</c>.
        /// </returns>
        public override bool IsDeviceSelectedOK(string deviceName, string assignedName, string selectionPath)
        {
            //only return success
            return true;
        }

        /// <summary>
        /// Shows dependency messages （This message show use another popup window, only show for specific Dependency）
        /// </summary>
        /// <param name="deviceName"></param>
        /// <param name="assignedName"></param>
        /// <param name="selectionPath"></param>
        /// <returns></returns>
        public sealed override bool DeviceSelectionMessage(string deviceName, string assignedName, string selectionPath, out String statusMsg, out Image statusImage)
        {
            // Starts as true, so a successful revision read at or below the threshold still
            // returns true, with an empty message and a null image.
            bool RetValue = true;
            statusMsg = String.Empty;
            statusImage = null;
            // Disposing the utility at the end of this block also closes the connection it holds.
            using (var Comms = new CommsUtility())
            {
                using (var commDriver = Comms.OpenUcmmconnection(selectionPath))
                {
                    // OpenUcmmconnection returns null when opening the path fails, which is
                    // handled here like an inactive connection.
                    if ((commDriver != null) &&
                        (commDriver.Status == LORLEVEX.Utilities.Message.StatusConnection.Active))
                    {
                        // The starting value is overwritten at once by the revision query.
                        int Result = 0xff;
                        uint Revision; Result = Comms.GetUcmmRevisionValue(commDriver, out Revision);
                        // For example, a revision of 6 skips the protection query and leaves
                        // Result at 0, while a revision of 7 goes on to query the protection
                        // state.
                        if (0 == Result && Revision > MinimumFirmwareVersion)
                        {
                            bool IsProtected;
                            Result = Comms.GetUcmmProtectionState(commDriver, out IsProtected);
                            if (0 == Result)
                            {
                                string strLine = String.Empty;

                                if (IsProtected)
                                {
                                    // Both branches use the same format string with deviceName and
                                    // assignedName; only the third argument and the image differ.
                                    strLine = String.Format(ControllerStatusRes.BrowserDependencyProtected, deviceName,
                                                                assignedName, ControllerStatusRes.DeviceIsPasswordProtected);

                                    statusImage = GeneralRes.Lock;
                                }
                                else
                                {
                                    strLine = String.Format(ControllerStatusRes.BrowserDependencyProtected, deviceName,
                                                            assignedName, ControllerStatusRes.DeviceHasNoPassword);

                                    statusImage = GeneralRes.Info_16x16;
                                }

                                statusMsg = strLine;
                            }
                            else
                            {
                                // A failed state read is logged here, and the nonzero Result then
                                // makes the method return false.
                                Logger.Debug("Password is supported, but get state failed.");
                            }
                        }

                        // Result holds the code of whichever query ran last, so a failure of
                        // either the revision read or the protection read gives false.
                        if (Result != 0)
                        {
                            RetValue = false;
                        }

                    }
                    else
                    {
                        RetValue = false;
                    }
                }
                // The value is returned from inside the using blocks, and both disposals run after
                // it has been computed.
                return RetValue;
            }
        }
    }
}
