using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.ObjectModel;

namespace LORLEVEX.Comm.RSLinx
{

    /// <summary>
    /// Decides whether the device picked in the browser can be used, and fills the status text and
    /// image the browser shows for that pick.
    /// </summary>
    internal class RSLinxPathValidation
    {
        /// <summary>
        /// Keyed by the twelve-character key built in DependencyKeyValue; may be null, which turns
        /// off the per-device checks.
        /// </summary>
        private ReadOnlyDictionary<string,BrowserItemDependency> m_itemDependencyInjectionList;
        AxRSWHOLib.AxRSWho m_rswho;


        /// <summary>
        /// Initializes a new instance of the <see cref="RSLinxPathValidation"/> class.
        /// </summary>
        /// <param name="rswho">The rswho.</param>
        public RSLinxPathValidation(AxRSWHOLib.AxRSWho rswho, ReadOnlyDictionary<string, BrowserItemDependency> itemDependencyInjectionList)
        {
            m_rswho = rswho;
            m_itemDependencyInjectionList = itemDependencyInjectionList;
        }

        /// <summary>
        /// Returns the correct text to display in the status line
        /// </summary>
        public string ItemStatusText { get; private set; }

        /// <summary>
        /// Returns the correct image to display in the status line
        /// </summary>
        public Image ItemStatusImage { get; private set; }

        /// <summary>
        /// Validates if a device is selected
        /// </summary>
        /// <returns>true device selected</returns>
        /// <remarks>Plugs into the LinxBrowser Validate Method</remarks>
        public bool ValidateSelection()
        {
            //Default it to ok
            ItemStatusImage = null; ItemStatusText = string.Empty;

            string deviceName, assignedName, dependencyKey;
            // DeviceSelected returns false for an empty pick, a pick that is not a device, a
            // workstation, or a device on a bus type not listed.
            if (DeviceSelected(out deviceName, out assignedName, out dependencyKey))
            {
                // With no list, or no entry for this key, any device that passed DeviceSelected is
                // accepted without further checks.
                if (m_itemDependencyInjectionList != null && dependencyKey != null &&
                    m_itemDependencyInjectionList.ContainsKey(dependencyKey))
                {
                    return ExecuteDependencyItemMethods(deviceName, assignedName, dependencyKey);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// A dependency can reject the device outright through IsDeviceSelectedOK. If it accepts,
        /// DeviceSelectionMessage supplies the final result and the status text and image.
        /// </summary>
        private bool ExecuteDependencyItemMethods(string deviceName, string assignedName, string dependencyKey)
        {
            try
            {
                // The path string is fetched again for each call instead of being stored, so each
                // dependency sees the path of the current pick.
                if (m_itemDependencyInjectionList[dependencyKey].IsDeviceSelectedOK(deviceName, assignedName, m_rswho.GetPathStringToSelection()))
                {
                    string statusText = string.Empty;
                    Image statusImage = null;
                    bool result =  m_itemDependencyInjectionList[dependencyKey].DeviceSelectionMessage(deviceName, assignedName, 
                                            m_rswho.GetPathStringToSelection(), out statusText, out statusImage);
                    // Status text is cut to 300 characters; a null text is kept as null.
                    if ((statusText != null) && (statusText.Length > 300))
                        statusText = statusText.Remove(300);

                    ItemStatusText = statusText;

                    //If valid then set it, otherwise default it 16x16 image to empty
                    if ((statusImage != null) && (statusImage.Width <= 16) && (statusImage.Height <= 16))
                        ItemStatusImage = statusImage;

                    return result;
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                Logger.Instance.Error("Dependency injection Exception in RSWho", ex);
                // The exception is logged and then rethrown, so a failing dependency reaches the
                // caller and is not read as a rejection.
                throw;
            }
        }


        /// <summary>
        /// Gets the selected device information.
        /// </summary>
        /// <param name="deviceName">Name of the device.</param>
        /// <param name="assignedName">Name of the assigned.</param>
        /// <param name="dependencyKey">The first twelve characters of the selected device object guid without hyphens</param>
        /// <returns>true if devices selected</returns>
        private bool DeviceSelected(out string deviceName, out string assignedName, out string dependencyKey)
        {
            // Every out value is set before any early return, so callers always get empty strings
            // on failure and never null.
            deviceName = assignedName = dependencyKey = string.Empty;

            try
            {
                object linxItem = m_rswho.GetPathToSelection();

                if (linxItem == null)
                    return false;
                TelnoRa.ITopologyPath path = linxItem as TelnoRa.ITopologyPath;
                if (path == null)
                    return false;

                //should be at least two items in the path.
                if (path.Count <= 1)
                    return false;

                object terminalObj = path.End;
                if (terminalObj == null)
                    return false;

                TelnoRa.ITopologyDevice td = terminalObj as TelnoRa.ITopologyDevice;
                if (td == null)
                    return false;

                // Only the item directly before the device is checked. The device is accepted only
                // when that item is a bus of one of the listed classes.
                TelnoRa.IRSTopologyBus itopologyBusClass = path.NextToEnd as TelnoRa.IRSTopologyBus;
                if (itopologyBusClass == null)
                    return false;

                //Check for Network Driver GUIDS and Validate that the selected device is on a network
                Guid classid;
                itopologyBusClass.GetClassID(out classid);
                if ((classid != NativeMethods.DEVICENET_GUID) && (classid != NativeMethods.CONTROLNET_GUID) && 
                    (classid != NativeMethods.ETHERNETIP_GUID) && (classid != NativeMethods.VIRTCHASSIS_GUID) &&
                    (classid != NativeMethods.MICRO800BUS3SLOT_GUID) && (classid != NativeMethods.MICRO800BUS4SLOT_GUID) &&
                    (classid != NativeMethods.MICRO800BUS6SLOT_GUID)&& (classid != NativeMethods.DF1_GUID) && 
                    (classid != NativeMethods.RSDH485_GUID) && (classid != NativeMethods.RSDHPLUS_GUID) &&
                    (classid != NativeMethods.DriveLogix_GUID) &&(classid != NativeMethods.DSI1769SM2_GUID) &&
                    (classid != NativeMethods.DPI1769SM1_GUID))
                    return false;

                //Validate that the terminal device is allowed
                Guid deviceGuidType = new Guid(td[true]);
                // A workstation is rejected even when it sits on a supported bus.
                if (deviceGuidType.CompareTo(NativeMethods.WORKSTATION_GUID) == 0)
                    return false;

                assignedName = m_rswho.GetOnlineNameToSelection();
                deviceName = CleanDeviceName(td.Name);
                // The same type string is read again here to build the key, so the key comes from
                // the type identifier and not the display name.
                dependencyKey = DependencyKeyValue(td[true]);
                return true;
            }
            catch (System.Runtime.InteropServices.COMException cex)
            {
                Logger.Instance.Error("DeviceSelected Error: Com Exception.", cex);
                throw;
            }
            catch (Exception ex)
            {
                Logger.Instance.Error("DeviceSelected Error.", ex);
                throw;
            }
        }

        /// <summary>
        /// Removes the first '(' through the first ')' that follows it, then trims. For example,
        /// "PLC5 (Node 3) " becomes "PLC5". If ')' comes before '(', only a trim is done.
        /// </summary>
        private static string CleanDeviceName(string deviceName)
        {
            int index1 = deviceName.IndexOf('(');
            int index2 = deviceName.IndexOf(')');
            if ((index1 >= 0) && (index2 >= 0) && (index2 > index1))
                deviceName = deviceName.Remove(index1, index2 - index1 + 1);

            return deviceName.Trim();
        }

        /// <summary>
        /// Retrieves the first twelve characters of the device object guid without the hyphens
        /// </summary>
        /// <param name="deviceObjectGuid">Guid is represented as an string</param>
        /// <returns>first twelve characters of the device object guid without the hyphens or empty string (on failure)</returns>
        private static string DependencyKeyValue(string deviceObjectGuid)
        {
            if (deviceObjectGuid != null)
            {
                // Only '{' and '-' are removed; twelve characters fall within the first two GUID
                // groups. For example, "{1A2B3C4D-5E6F-..." gives "1A2B3C4D5E6F".
                deviceObjectGuid = deviceObjectGuid.Replace("-", string.Empty);
                deviceObjectGuid = deviceObjectGuid.Replace("{", string.Empty);
                if (deviceObjectGuid.Length >= 12)
                    return deviceObjectGuid.Substring(0, 12);
            }
            return string.Empty;
        }
    }
}
