/*
 * Decides, while the user browses for a device, whether a chosen controller may be selected and
 * what status text and icon to show for it. DeviceSelectionMessage opens a UCMM connection through
 * CCWCommsUtility and asks CommsUcmmIXLObjectMessaging for the IXL revision. From revision 2 on,
 * it also asks for the state and owner block and reads little-endian fields out of the reply
 * bytes. ParseString2 and ParseItem pull the length-prefixed UTF-16 owner string from that reply,
 * with a bounds check. CCWCommsUtility registers one shared instance of this class for every
 * controller product ID in the browse dependency list.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Text;

using SELDALOR.ShellInterop;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using IXLStandard = TorvaZa.ConnectedComponentsWorkbench.IXL.IXLConfigStandard;
using IXL = TorvaZa.ConnectedComponentsWorkbench.IXL;

using SELDALOR.Logger;
using SELDALOR.Micro800.Globalization;

namespace SELDALOR.CommsUtility
{
    /// <summary>
    /// Custom dependency extension for RSLinx
    /// </summary>
	public sealed class CCWBrowserItemDependency : BrowserItemDependency
    {
        /// <summary>
        /// One logger keyed to this class's type, shared by all instances.
        /// </summary>
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Accepts every selection, whatever its arguments.
        /// </summary>
        public override bool IsDeviceSelectedOK(string deviceName, string assignedName, string selectionPath)
        {
            return true;
        }

        /// <summary>
        /// Custom dependency message that this device selection
        /// </summary>
        /// <param name="deviceName">param deviceName</param>
        /// <param name="assignedName">param assignedName</param>
        /// <param name="selectionPath">param selectionPath</param>
        /// <param name="statusMsg">param statusMsg</param>
        /// <param name="statusImage">param statusImage</param>
        /// <returns></returns>
        public sealed override bool DeviceSelectionMessage(string deviceName, string assignedName, string selectionPath,
            out string statusMsg, out Image statusImage)
        {
            // Defaults are no message, no icon and a selectable device. They stay so when the
            // revision is below 2, when the state word is not 1, or when the keyed state matches
            // none of the cases below.
            statusMsg = string.Empty;
            statusImage = null;
            bool selectedDependency = true;

            CCWCommsUtility comm = new CCWCommsUtility();
            // OpenUcmmconnection returns null when the open fails, and the check below treats that
            // like a connection that is not established. On success it returns the utility's own
            // driver object, so leaving the using block disposes that driver.
            using (CommConnection commConnection = comm.OpenUcmmconnection(selectionPath))
            {
                if (commConnection != null && commConnection.Status == StatusConnection.Established)
                {
                    OnlineResponseMessage mixlRevResponse = CommsUcmmIXLObjectMessaging.GetUcmmIxlRevisionValue(commConnection);
                    if (mixlRevResponse.Result.IsSuccess())
                    {
                        // The revision is a little-endian 16-bit value in the first two reply
                        // bytes; for example, bytes 0x02, 0x00 give 2.
                        uint Revision = (uint)mixlRevResponse.Data[1] << 8 | (uint)mixlRevResponse.Data[0];
                        // Controllers below revision 2 skip the lock check and stay selectable.
                        if (Revision >= 2)
                        {
                            OnlineResponseMessage mixlDataResponse = CommsUcmmIXLObjectMessaging.GetStateAndOwnerDetails(commConnection);
                            if (mixlDataResponse.Result.IsSuccess())
                            {
                                // The state word sits in bytes 0 and 1; only the value 1 leads on
                                // to the keyed-state check.
                                var stateValue = mixlDataResponse.Data[1] << 8 | mixlDataResponse.Data[0];
                                if (stateValue == 1)
                                {
                                    // Bytes 2 and 3 hold the keyed state, read in the same
                                    // little-endian way and cast through ushort to the enum.
                                    var configIxlKeyStateValue = (IXLStandard.KeyedState) (ushort) (mixlDataResponse.Data[3] << 8 | mixlDataResponse.Data[2]);

                                    switch (configIxlKeyStateValue)
                                    {
                                        // Both idle cases only inform and leave the device
                                        // selectable, while both active cases below refuse it.
                                        case IXLStandard.KeyedState.Idle_Unprotected:
                                        {
                                            string unprotected = ControllerStatusRes.ControllerHasNoPassword;
                                            statusMsg = string.Format(
                                                ControllerStatusRes.BrowserDependencyIdleUnprotected, deviceName,
                                                assignedName, unprotected);
                                            statusImage = PresentationAndUIRes.info_16x16;
                                             break;
                                        }
                                        case IXLStandard.KeyedState.Active_Unprotected:
                                        {
                                            // The owner ID is an XML string stored from byte 4,
                                            // and OwnerID supplies the machine and user names
                                            // shown in the message.
                                            var ownerId =
                                                IXL::OwnerID.CreateFromXML(ParseString2(mixlDataResponse.Data, 4,
                                                    "OwnerIDString"));

                                            string protected_cnct = ControllerStatusRes.ControllerLockedByUser;
                                            statusMsg = string.Format(
                                                ControllerStatusRes.BrowserDependencyActiveUnprotected,
                                                deviceName, assignedName, protected_cnct, ownerId.MachineName,
                                                ownerId.UserName);
                                            statusImage = PresentationAndUIRes.Lock;
                                            // The controller is active under an owner, so this
                                            // selection is refused.
                                            selectedDependency = false;
                                            break;
                                        }
                                        case IXLStandard.KeyedState.Idle_Protected:
                                        {
                                            string protected_cstat = ControllerStatusRes.ControllerIsPasswordProtected;
                                            statusMsg = string.Format(
                                                ControllerStatusRes.BrowserDependencyIdleProtected, deviceName,
                                                assignedName, protected_cstat);
                                            statusImage = PresentationAndUIRes.Lock;
                                            break;
                                        }
                                        case IXLStandard.KeyedState.Active_Verified:
                                        {
                                            var ownerId =
                                                IXL::OwnerID.CreateFromXML(ParseString2(mixlDataResponse.Data, 4,
                                                    "OwnerIDString"));

                                            string ownerStr = ControllerStatusRes.ControllerLockedByUser;
                                            string protectedString =
                                                ControllerStatusRes.ControllerItIsPasswordProtected;

                                            statusMsg = string.Format(
                                                ControllerStatusRes.BrowserDependencyActiveVerified, deviceName,
                                                assignedName, ownerStr, ownerId.MachineName, ownerId.UserName,
                                                protectedString);
                                            statusImage = PresentationAndUIRes.Lock;
                                            selectedDependency = false;
                                            break;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A failed state read refuses the device even though the revision
                                // was read.
                                selectedDependency = false;
                                logger_.InfoFormat(
                                    "ixl object not able to get state and Revision, should not be here, probably lost connection");
                            }
                        }
                    }
                    else
                    {
                        // A failed revision read refuses the device.
                        selectedDependency = false;
                        logger_.InfoFormat("ixl object not able to get revision value, Controller not reachable");
                    }
                    // Closes the utility's shared driver, which is the same object the using block
                    // holds.
                    comm.CloseUcmmconnection();
                }
                else
                {
                    // No established connection means the device cannot be selected.
                    selectedDependency = false;
                }
                // False after a failed open, a failed read, or an Active_Unprotected or
                // Active_Verified state; true in every other case.
                return selectedDependency;
            }
        }

        /// <summary>
        /// Reads a 16-bit character count followed by that many UTF-16 code units. With offset 4,
        /// if bytes 4 and 5 hold 3, then 6 bytes from offset 6 are decoded. BitConverter reads the
        /// count in the machine's byte order. fieldName is passed on with a .Length or .Contents
        /// suffix.
        /// </summary>
        private static string ParseString2(byte[] data, int offset, string fieldName)
        {
            ushort len = ParseItem(data, offset, 2, (array, index, size) => BitConverter.ToUInt16(array, index), string.Format("{0}.Length", fieldName));
            // len * 2 turns the character count into a byte count, and Encoding.Unicode decodes
            // UTF-16 little-endian.
            return ParseItem(data, offset + 2, len * 2, (array, index, count) => Encoding.Unicode.GetString(array, index, count), string.Format("{0}.Contents", fieldName));
        }

        /// <summary>
        /// Runs parser only when offset plus length fits inside data and throws
        /// IndexOutOfRangeException otherwise. For example, a 10-byte array with offset 6 and
        /// length 6 fails because 12 &gt; 10.
        /// </summary>
        private static T ParseItem<T>(byte[] data, int offset, int length, Func<byte[], int, int, T> parser, string fieldName)
        {
            if (offset + length > data.Length)
                throw new IndexOutOfRangeException();

            return parser(data, offset, length);
        }

    }
}
